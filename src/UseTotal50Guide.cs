/*
 * Quest met once usedGuideCount reaches 50. OnUseGuide runs on PlaySceneHandler's static
 * onUseGuide callback between BeginTracking and EndTracking. It marks the quest achieved, sets
 * isUseTotal50Guide and grants one guide. IsAchieved checks only the count, not the flag.
 */
using System;
using UnityEngine;
using PriveLio.Quest;
using Data;

public class UseTotal50Guide : Quest
{
    const int needCount = 50;
    const int rewardCount = 1;

    public override int GroupIndex { get { return 9999; } }
    public override int Index { get { return 5; } }
    public override string Title { get { return "Are you..\nseriously?";} }
    public override string Description { get { return "Get 1 Guide"; } }
    public override string RewardItemName { get { return "coin"; } }
    public override int RewardCount { get { return 10; } }
    public override string ID { get { return "UseTotal50Guide";} }
    protected override bool IsAchieved
    {
        get
        {
            return DataContainer<Root>.Data.gameData.record.usedGuideCount >= needCount;
        }
    }

    public override void BeginTracking()
    {
        PlaySceneHandler.onUseGuide += OnUseGuide;
    }

    public override void EndTracking()
    {
        PlaySceneHandler.onUseGuide -= OnUseGuide;
    }

    void OnAchieved()
    {
        State = STATE.ACHIEVED;
    }

    void OnUseGuide()
    {
        // Once usedGuideCount reads 50 or more while the flag is false, one guide is added, and
        // the flag then blocks repeats, so a count of 49 leaves nothing changed.
        if (!DataContainer<Root>.Data.gameData.record.isUseTotal50Guide
            && DataContainer<Root>.Data.gameData.record.usedGuideCount >= needCount)
        {
            State = STATE.ACHIEVED;
            DataContainer<Root>.Data.gameData.record.isUseTotal50Guide = true;
            DataContainer<Root>.Data.gameData.record.guideCount++;
            DataContainer<Root>.Data.gameData.SaveContext();
        }
    }
}
