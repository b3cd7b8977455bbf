/*
 * Quest met once the total star count reaches 300, at which point it sets a saved flag and unlocks
 * block skin 13. BeginTracking and EndTracking attach and detach OnCollectStars on
 * ClearPopupHandler's static OnCollectStars callback. IsAchieved reads only the saved flag, not
 * the star count.
 */
using System;
using UnityEngine;
using PriveLio.Quest;
using Data;

public class Collect300Stars : Quest
{
    const int needCount = 300;
    const int skinIndex = 13;

    public override int GroupIndex { get { return 9999; } }
    public override int Index { get { return 2; } }
    public override string Title { get { return "Guardian of the\ngalaxy";} }
    public override string Description { get { return "Get Block Skin"; } }
    public override string RewardItemName { get { return "coin"; } }
    public override int RewardCount { get { return 10; } }
    public override string ID { get { return "Collect300Stars";} }
    protected override bool IsAchieved
    {
        get { return DataContainer<Root>.Data.gameData.record.isCollect300Stars; }
    }

    public override void BeginTracking()
    {
		ClearPopupHandler.OnCollectStars += OnCollectStars;
    }

    public override void EndTracking()
    {
		ClearPopupHandler.OnCollectStars -= OnCollectStars;
    }

    void OnAchieved()
    {
        State = STATE.ACHIEVED;
    }

    void OnCollectStars()
    {
        // The flag makes the unlock happen once: with 310 stars and the flag false it fires, and
        // later calls skip it.
        if (!DataContainer<Root>.Data.gameData.record.isCollect300Stars
            && DataContainer<Root>.Data.TotalStarCount >= needCount)
        {
            State = STATE.ACHIEVED;
            DataContainer<Root>.Data.gameData.record.isCollect300Stars = true;
            // gameData and the skin entry each get their own SaveContext call after their record
            // changes.
            DataContainer<Root>.Data.gameData.SaveContext();
            DataContainer<Root>.Data.skinData[skinIndex].record.state = 1;
            DataContainer<Root>.Data.skinData[skinIndex].SaveContext();
        }
    }
}
