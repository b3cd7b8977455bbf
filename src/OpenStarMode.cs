using UnityEngine;
using PriveLio.Quest;
using Data;

/// <summary>
/// A quest that, while tracked, handles each star-mode event from Bloxorz: if the first star
/// package passes its open check against TotalStarCount(0), the quest becomes achieved and opens
/// that package. EndTracking must detach the handler, or events keep reaching it.
/// </summary>
public class OpenStarMode : Quest
{
    public override int GroupIndex => 9999;
    public override int Index => 9999;

    public override string Title => "You can play\nin Star mode!";
    public override string Description => "Open Star Mode";

    public override string RewardItemName => "coin";
    public override int RewardCount => 0;

    public override string ID => "OpenStarMode";
    /// <summary>
    /// Any state other than TRACKING counts as achieved.
    /// </summary>
    protected override bool IsAchieved => State != STATE.TRACKING;

    public override void BeginTracking()
    {
        Bloxorz.OnStarMode += OnStarMode;
    }

    public override void EndTracking()
    {
        Bloxorz.OnStarMode -= OnStarMode;
    }

    private void OnStarMode()
    {
        if(DataContainer<Root>.Data.starPackages[0].OpenCheck(DataContainer<Root>.Data.TotalStarCount(0)))
        {
            State = STATE.ACHIEVED;

            DataContainer<Root>.Data.starPackages[0].Open();
        }
    }
}
