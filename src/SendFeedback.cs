/*
 * Quest met when SettingPopupHandler's static OnQuest callback passes 1. The first such call marks
 * it achieved, sets the saved isSendFeedback flag and grants one guide by incrementing guideCount.
 * IsAchieved reads only that flag.
 */
using System;
using UnityEngine;
using PriveLio.Quest;
using Data;

public class SendFeedback : Quest
{
    const int rewardCount = 1;
    /// <summary>
    /// RateGame listens to the same OnQuest callback with 2, so this number tells the two quests
    /// apart.
    /// </summary>
    const int value = 1;

    public override int GroupIndex { get { return 9999; } }
    public override int Index { get { return 7; } }
    public override string Title { get { return "Thanks for\nsupporting";} }
    public override string Description { get { return "Get 1 Guide"; } }
    public override string RewardItemName { get { return "coin"; } }
    public override int RewardCount { get { return 10; } }
    public override string ID { get { return "SendFeedback";} }
    protected override bool IsAchieved
    {
        get { return DataContainer<Root>.Data.gameData.record.isSendFeedback; }
    }

    public override void BeginTracking()
    {
		SettingPopupHandler.OnQuest += OnQuest;
    }

    public override void EndTracking()
    {
		SettingPopupHandler.OnQuest -= OnQuest;
    }

    void OnAchieved()
    {
        State = STATE.ACHIEVED;
    }

    void OnQuest(int _value)
    {
        // The flag check means a repeated 1 grants no further guide.
        if (!DataContainer<Root>.Data.gameData.record.isSendFeedback
            && _value == value)
        {
            State = STATE.ACHIEVED;
            DataContainer<Root>.Data.gameData.record.isSendFeedback = true;
            DataContainer<Root>.Data.gameData.record.guideCount++;
            DataContainer<Root>.Data.gameData.SaveContext();
        }
    }
}
