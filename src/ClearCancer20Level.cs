/*
 * Quest met when level 20 of package 3 has earned a star and block skin 5 is unlocked.
 * BeginTracking hooks OnClearedLevel to ClearPopupHandler's static OnClearedLevel callback, and
 * EndTracking unhooks it. A matching clear unlocks the skin and calls SaveContext on it, and
 * IsAchieved rereads those same records.
 */
using System;
using UnityEngine;
using PriveLio.Quest;
using Data;

public class ClearCancer20Level : Quest
{
    const int packageNum = 3;
    /// <summary>
    /// Zero-based index, so 19 selects the twentieth entry of the package's levels.
    /// </summary>
    const int levelIndex = 19;
    const int skinIndex = 5;

    public override int GroupIndex { get { return 3; } }
    public override int Index { get { return 0; } }
    public override string Title { get { return "Let's walk\nsideway!";} }
    public override string Description { get { return "Get Block Skin"; } }
    public override string RewardItemName { get { return "coin"; } }
    public override int RewardCount { get { return 10; } }
    public override string ID { get { return "ClearCancer20Level";} }
    protected override bool IsAchieved
    {
        get
        {
            // A starred level whose skin state is still 0 reads as not achieved.
            return DataContainer<Root>.Data.packageData[packageNum].levels[levelIndex].record.earnedStar > 0
                && DataContainer<Root>.Data.skinData[skinIndex].record.state > 0;
        }
    }

    public override void BeginTracking()
    {
		ClearPopupHandler.OnClearedLevel += OnClearedLevel;
    }

    public override void EndTracking()
    {
		ClearPopupHandler.OnClearedLevel -= OnClearedLevel;
    }

    void OnAchieved()
    {
        State = STATE.ACHIEVED;
    }

    void OnClearedLevel(int _packageNum, int _levelIndex)
    {
        // Acts only when this level's stored record already has a star and the reported package
        // and level both equal the constants.
        if (DataContainer<Root>.Data.packageData[packageNum].levels[levelIndex].record.earnedStar > 0)
        {
            if (packageNum.Equals(_packageNum))
            {
                if (levelIndex.Equals(_levelIndex))
                {
                    State = STATE.ACHIEVED;
                    DataContainer<Root>.Data.skinData[skinIndex].record.state = 1;
					DataContainer<Root>.Data.skinData[skinIndex].SaveContext();
                }
            }
        }
    }
}
