using UnityEngine;

public class CommonPopupHandler : MonoBehaviour, IGameScene, IHandlerBase
{
	[SerializeField]
	private tk2dTextMesh	titleText;

	private string			message;

	public void DoDataExchange()
	{
		titleText.text = message;
	}

	/// <summary>
	/// param is the message name, which is also the title.
	/// </summary>
	public void OnEnterScene(object param)
	{
		message = param as string;
		DoDataExchange();
	}

	public void OnLeaveScene()
	{
	}

	#region #### ETC ####

	private void OnEscape()
	{
		ButtonAction(IsReward() ? "ok" : "no");
	}

	private void OnButton(tk2dUIItem _button)
	{
		ButtonAction(_button.name);
	}

	/// <summary>
	/// The Reward* messages have only ok, RatePopup adds feedback and rate, the others yes and no.
	/// </summary>
	private void ButtonAction(string _buttonName)
	{
		BMSoundHelper.Play("UIclick", false, 1.0f);

		switch (_buttonName)
		{
			case "yes":
			case "no":
				if (!IsReward())
				{
					Scene.ClosePopup(_buttonName == "yes");
				}
				break;
			case "feedback":
				if (message == "RatePopup")
				{
					Scene.ClosePopup("Feedback");
				}
				break;
			case "rate":
				if (message == "RatePopup")
				{
					Scene.ClosePopup("Rate");
				}
				break;
			case "ok":
				if (IsReward())
				{
					Scene.ClosePopup(null);
				}
				break;
		}
	}

	private bool IsReward()
	{
		return message != null && message.StartsWith("Reward");
	}

	#endregion
}
