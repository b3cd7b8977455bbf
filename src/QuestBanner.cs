/*
 * Fills a recyclable banner with a quest's title and description, turning line breaks in the title
 * into spaces.
 */
using UnityEngine;
using PriveLio;
using PriveLio.Quest;

public class QuestBanner : BMRecycler
{
    [SerializeField]
    tk2dTextMesh titleText;
    [SerializeField]
    tk2dTextMesh rewardText;

    public void Set(Quest quest)
    {
        titleText.text = quest.Title.Replace("\n", " ");
        rewardText.text = quest.Description;
    }
}
