using System;
using Data;
using UnityEngine;

public class SettingPopupHandler : MonoBehaviour, IGameScene, IHandlerBase
{
	public static event Action<int>	OnQuest;

	[SerializeField]
	private tk2dTextMesh	controlTypeText;
	[SerializeField]
	private tk2dTextMesh	notificationText;

	public void DoDataExchange()
	{
		GameData.Record t_record = DataContainer<Root>.Data.gameData.record;

		controlTypeText.text = t_record.controlType == 0 ? "Swipe" : "Button";
		notificationText.text = t_record.isNotificationOn ? "On" : "Off";
	}

	public void OnEnterScene(object param)
	{
		DoDataExchange();
	}

	public void OnLeaveScene()
	{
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

	/// <summary>
	/// OnQuest raises 0 for the control type switch, 1 for feedback and 2 for rate.
	/// </summary>
	private void ButtonAction(string _buttonName)
	{
		BMSoundHelper.Play("UIclick", false, 1.0f);

		GameData.Record t_record = DataContainer<Root>.Data.gameData.record;

		switch (_buttonName)
		{
			case "control":
				// Flips between 0 and 1 and saves at once.
				t_record.controlType = t_record.controlType == 0 ? 1 : 0;
				DataContainer<Root>.Data.gameData.SaveContext();
				RaiseQuest(0);
				break;
			case "notification":
				t_record.isNotificationOn = !t_record.isNotificationOn;
				DataContainer<Root>.Data.gameData.SaveContext();
				break;
			case "feedback":
				// The quest is raised as soon as the button is pressed.
				BMCommon.Share.SendFeedback();
				RaiseQuest(1);
				break;
			case "rate":
				PriveLio.Store.UncleBill.OpenStore(null, true);
				RaiseQuest(2);
				break;
			case "close":
				Scene.ClosePopup(null);
				// Returns here, so the closing popup is not refreshed.
				return;
		}

		DoDataExchange();
	}

	private void RaiseQuest(int _value)
	{
		// With no subscriber nothing is raised.
		if (OnQuest != null)
		{
			OnQuest(_value);
		}
	}

	#endregion
}
