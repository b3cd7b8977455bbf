/*
 * Fills a recyclable quest row from a Quest, showing its title and description as given. The icon
 * is a trophy once the quest is achieved and a leaderboard icon otherwise.
 */
using UnityEngine;
using PriveLio;
using PriveLio.Quest;

public class QuestItem : BMRecycler
{
    [SerializeField]
    tk2dSlicedSprite iconSprite;
    [SerializeField]
    tk2dTextMesh titleText;
    [SerializeField]
    tk2dTextMesh rewardText;

    [SerializeField]
    GameObject maskObj;

    public void Set(Quest _quest)
    {
        iconSprite.spriteName = _quest.State.Equals(STATE.ACHIEVED) ? "icn_trophy" : "icn_leaderboard";
        titleText.text = _quest.Title;
        rewardText.text = _quest.Description;

        // The mask is shown for every state other than ACHIEVED.
        maskObj.SetActive(!_quest.State.Equals(STATE.ACHIEVED));
    }
}
