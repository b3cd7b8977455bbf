/*
 * A quest that completes the first time the settings popup reports the value 0 through
 * SettingPopupHandler.OnQuest. BeginTracking and EndTracking attach and detach the handler on that
 * static event. On a match, the handler marks the quest achieved, sets a saved flag, adds one
 * guide and saves the game data. IsAchieved reads that same flag, so a completion saved in an
 * earlier session still counts.
 */
using UnityEngine;
using PriveLio.Quest;
using Data;

public class ChangeControlType : Quest
{
    private const int rewardCount = 1;
    /// <summary>
    /// The code this quest waits for: the settings popup raises 0 for the control type switch.
    /// </summary>
    private const int value = 0;

    public override int GroupIndex
    {
        get { return 9999; }
    }

    public override int Index
    {
        get { return 6; }
    }

    public override string Title
    {
        get { return "Are you\ncomfortable?"; }
    }

    public override string Description
    {
        get { return "Get 1 Guide"; }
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
        get { return "ChangeControlType"; }
    }

    /// <summary>
    /// Stays true across sessions once OnQuest has set and saved the flag.
    /// </summary>
    protected override bool IsAchieved
    {
        get { return DataContainer<Root>.Data.gameData.record.isChangeControlType; }
    }

    /// <summary>
    /// Each call adds another handler to a static event, so calls should be paired with
    /// EndTracking.
    /// </summary>
    public override void BeginTracking()
    {
        SettingPopupHandler.OnQuest += OnQuest;
    }

    public override void EndTracking()
    {
        SettingPopupHandler.OnQuest -= OnQuest;
    }

    private void OnAchieved()
    {
        State = STATE.ACHIEVED;
    }

    private void OnQuest(int _value)
    {
        // The flag check makes the reward one-time. Once the flag is set, further events with 0 do
        // nothing, and any other code is always ignored.
        if (!DataContainer<Root>.Data.gameData.record.isChangeControlType && _value == value)
        {
            State = STATE.ACHIEVED;
            DataContainer<Root>.Data.gameData.record.isChangeControlType = true;
            DataContainer<Root>.Data.gameData.record.guideCount++;
            // One save persists both the flag and the extra guide together.
            DataContainer<Root>.Data.gameData.SaveContext();
        }
    }
}
