using System.Linq;
using PriveLio.Quest;
using UnityEngine;

public class QuestPopupHandler : MonoBehaviour, IGameScene, IHandlerBase
{
	[SerializeField]
	private Transform		questItemRoot;

	public void DoDataExchange()
	{
	}

	public void OnEnterScene(object param)
	{
		CreateQuestItem();
	}

	public void OnLeaveScene()
	{
		// Items go back to the pool on leave, so reopening does not stack a second list.
		DestroyQuestItem();
	}

	#region #### ETC ####

	private void OnEscape()
	{
		ButtonAction("close");
	}

	private void OnButton(tk2dUIItem _button)
	{
		ButtonAction(_button.name);
	}

	private void ButtonAction(string _buttonName)
	{
		BMSoundHelper.Play("UIclick", false, 1.0f);

		switch (_buttonName)
		{
			case "close":
				Scene.ClosePopup(null);
				break;
		}
	}

	private void CreateQuestItem()
	{
		// Quests are ordered by group, then by index within the group.
		Quest[] t_quests = SingletonMonoBehaviour<Director>.Instance.quests.OrderBy(q => q.GroupIndex).ThenBy(q => q.Index).ToArray();

		// Items are listed top down, 4 units apart.
		for (int i = 0; i < t_quests.Length; ++i)
		{
			QuestItem t_item = BMPool.GetItem("QuestItem", questItemRoot).GetComponent<QuestItem>();
			// The third item sits at y -8.
			t_item.transform.localPosition = new Vector3(0f, -4f * i, -1f);
			t_item.Set(t_quests[i]);
		}
	}

	private void DestroyQuestItem()
	{
		// BMPool.Abandon reparents the child, so the children are taken from the last one down.
		for (int i = questItemRoot.childCount - 1; i >= 0; --i)
		{
			BMPool.Abandon(questItemRoot.GetChild(i).gameObject);
		}
	}

	#endregion
}
