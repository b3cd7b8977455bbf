/*
 * A quest for clearing the first level of the first package. It listens to
 * ClearPopupHandler.OnClearedLevel. When the reported level matches and its stored record shows at
 * least one star, it marks the quest achieved and unlocks a block skin by writing state 1 to that
 * skin's record and saving the skin data. IsAchieved checks only the level's star record.
 */
using UnityEngine;
using PriveLio;
using PriveLio.Quest;
using Data;

public class ClearAries1Level : Quest
{
    /// <summary>
    /// Zero-based indices: package 0, level 0 is the first level. skinIndex selects the skinData
    /// entry that gets unlocked.
    /// </summary>
    private const int packageNum = 0;
    private const int levelIndex = 0;
    private const int skinIndex = 1;

    public override int GroupIndex
    {
        get { return 0; }
    }

    public override int Index
    {
        get { return 0; }
    }

    public override string Title
    {
        get { return "Welcome to\nBloxorz!"; }
    }

    public override string Description
    {
        get { return "Get Block Skin"; }
    }

    public override string RewardItemName
    {
        get { return "coin"; }
    }

    public override int RewardCount
    {
        get { return 10; }
    }

    public override string ID
    {
        get { return "ClearAries1Level"; }
    }

    protected override bool IsAchieved
    {
        // Any earned star counts; the skin's state is not checked here.
        get { return DataContainer<Root>.Data.packageData[packageNum].levels[levelIndex].record.earnedStar > 0; }
    }

    public override void BeginTracking()
    {
        ClearPopupHandler.OnClearedLevel += OnClearedLevel;
    }

    public override void EndTracking()
    {
        ClearPopupHandler.OnClearedLevel -= OnClearedLevel;
    }

    private void OnAchieved()
    {
        State = STATE.ACHIEVED;
    }

    private void OnClearedLevel(int _packageNum, int _levelIndex)
    {
        // The stored record must already show a star when the event arrives; otherwise this clear
        // is ignored. Example: event (0,0) with earnedStar 2 achieves the quest, while event (0,1)
        // is skipped by the index checks.
        if (DataContainer<Root>.Data.packageData[packageNum].levels[levelIndex].record.earnedStar > 0)
        {
            if (packageNum.Equals(_packageNum))
            {
                if (levelIndex.Equals(_levelIndex))
                {
                    State = STATE.ACHIEVED;
                    // Only this skin entry is saved, not the rest of the data.
                    DataContainer<Root>.Data.skinData[skinIndex].record.state = 1;
                    DataContainer<Root>.Data.skinData[skinIndex].SaveContext();
                }
            }
        }
    }
}
