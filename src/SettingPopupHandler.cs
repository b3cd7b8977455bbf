using System;
using UnityEngine;

public class SettingPopupHandler : MonoBehaviour, IGameScene, IHandlerBase
{
	public static event Action<int>	OnQuest;

	public void DoDataExchange()
	{
	}

	public void OnEnterScene(object param)
	{
	}

	public void OnLeaveScene()
	{
	}
}
