/*
 * A quest for clearing the twentieth level of the first package, rewarded with a block skin. It
 * subscribes to ClearPopupHandler.OnClearedLevel in BeginTracking and unsubscribes in EndTracking.
 * On a matching clear with a starred record, it sets the quest achieved, marks skin 2 unlocked and
 * saves it. Unlike the level-1 quest, IsAchieved also requires the skin to be unlocked.
 */
using UnityEngine;
using PriveLio;
using PriveLio.Quest;
using Data;

public class ClearAries20Level : Quest
{
    private const int packageNum = 0;
    /// <summary>
    /// Zero-based, so 19 is the twentieth level.
    /// </summary>
    private const int levelIndex = 19;
    private const int skinIndex = 2;

    public override int GroupIndex
    {
        get { return 0; }
    }

    public override int Index
    {
        get { return 1; }
    }

    public override string Title
    {
        get { return "Baa baa~"; }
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
        get { return "ClearAries20Level"; }
    }

    protected override bool IsAchieved
    {
        // Both conditions are needed. If the star is saved but the skin state is still 0, the
        // quest reads as not achieved until the handler runs again on a later clear.
        get { return DataContainer<Root>.Data.packageData[packageNum].levels[levelIndex].record.earnedStar > 0 && DataContainer<Root>.Data.skinData[skinIndex].record.state > 0; }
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
        // The check runs on the stored record, so the record must already be updated when the
        // event arrives. Events for other packages or levels fall through the index checks without
        // effect.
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
