using System;
using System.Collections.Generic;
using Data;
using PriveLio.Quest;
using UnityEngine;

/// <summary>
/// Start of the "Main" scene: loads the data, creates the quests and opens the title screen.
/// </summary>
public class Director : SingletonMonoBehaviour<Director>
{
	[SerializeField]
	private tk2dSlicedSprite	gameBG;

	public readonly List<Quest>	quests = new List<Quest>();

	protected override void Awake()
	{
		base.Awake();

		DataContainer<Root>.Data = Root.Load();

		foreach (Type t_type in typeof(Quest).Assembly.GetTypes())
		{
			if (t_type.IsSubclassOf(typeof(Quest)) && !t_type.IsAbstract)
			{
				quests.Add((Quest)Activator.CreateInstance(t_type));
			}
		}
		quests.ForEach(q => q.Initialize());
	}

	private void Start()
	{
		// No stored version means the title has never been passed.
		Scene.ChangeTo("MainScene", string.IsNullOrEmpty(DataContainer<Root>.Data.gameData.record.lastUpdateVersion));
	}

	public void SetGameBG(int _packageNum)
	{
		gameBG.spriteName = "bg_" + DataContainer<Root>.Data.packageData[_packageNum].display.ToLower();
	}

	/// <summary>
	/// Opens the daily reward once a day, until today's reward is taken.
	/// </summary>
	public void OpenDailyPopup()
	{
		if (DataContainer<Root>.Data.gameData.record.dailyItemDate != DateTime.Today.ToString("yyyy-MM-dd"))
		{
			Scene.ShowPopup("DailyPopup", null, null);
		}
	}

	private void OnApplicationPause(bool _pause)
	{
		if (_pause)
		{
			LocalPush.Register();
		}
		else
		{
			LocalPush.Unregister();
		}
	}
}
