/*
 * Shows a cleared level's result. OnEnterScene reads package, level and move count, raises the
 * level's star and best-move records and saves them, and opens the following level or package. It
 * then fills the texts and raises OnClearedLevel and OnCollectStars for their subscribers. The
 * buttons close the popup, then change to the next level, the same level or the package screen.
 */
using System;
using Data;
using UnityEngine;

public class ClearPopupHandler : MonoBehaviour, IGameScene, IHandlerBase
{
	public static event Action<int, int>	OnClearedLevel;
	public static event Action				OnCollectStars;

	[SerializeField]
	private tk2dTextMesh		titleText;
	[SerializeField]
	private tk2dTextMesh		moveText;
	[SerializeField]
	private GameObject[]		starObjs;

	private int					packageNum;
	private int					levelIndex;
	private int					moveCount;

	public void DoDataExchange()
	{
		// Runs after OnEnterScene has updated the record, so the best shown already counts this
		// clear.
		LevelData t_level = DataContainer<Root>.Data.packageData[packageNum].levels[levelIndex];

		titleText.text = DataContainer<Root>.Data.packageData[packageNum].display + " " + (levelIndex + 1) + " Clear!";
		moveText.text = moveCount + " moves (best " + t_level.record.bestMove + ")";
		for (int i = 0; i < starObjs.Length; i++)
		{
			// The first earnedStar objects are shown: with 2 stars, star 0 and star 1.
			starObjs[i].SetActive(i < t_level.record.earnedStar);
		}
	}

	/// <summary>
	/// param is { packageNum, levelIndex, moveCount }. The clear is recorded and saved before the
	/// events are raised, since the quests read the saved records.
	/// </summary>
	public void OnEnterScene(object param)
	{
		object[] t_params = (object[])param;
		packageNum = (int)t_params[0];
		levelIndex = (int)t_params[1];
		moveCount = (int)t_params[2];

		PackageData[] t_packages = DataContainer<Root>.Data.packageData;
		LevelData t_level = t_packages[packageNum].levels[levelIndex];

		// 설계 이동 수 이내 3개, 두 배 이내 2개, 그 외 1개
		int t_star = moveCount <= t_level.designMove ? 3 : moveCount <= t_level.designMove * 2 ? 2 : 1;
		// Max keeps a poorer replay from lowering the stars. With designMove 10 and 15 moves the
		// clear earns 2, but a saved 3 stays 3.
		t_level.record.earnedStar = Math.Max(t_level.record.earnedStar, t_star);
		// bestMove starts at 9999, so the first clear always sets it.
		t_level.record.bestMove = Math.Min(t_level.record.bestMove, moveCount);
		t_level.SaveContext();

		// Clearing a package's last level opens the next package and its level 0. After the last
		// level of the last package nothing more opens.
		if (levelIndex + 1 < t_packages[packageNum].levels.Length)
		{
			t_packages[packageNum].levels[levelIndex + 1].record.isOpened = true;
			t_packages[packageNum].levels[levelIndex + 1].SaveContext();
		}
		else if (packageNum + 1 < t_packages.Length)
		{
			t_packages[packageNum + 1].record.isOpened = true;
			t_packages[packageNum + 1].SaveContext();
			t_packages[packageNum + 1].levels[0].record.isOpened = true;
			t_packages[packageNum + 1].levels[0].SaveContext();
		}

		BMSoundHelper.Play("Clear");
		DoDataExchange();

		// Each event is null when nothing has subscribed, hence the checks.
		if (OnClearedLevel != null)
		{
			OnClearedLevel(packageNum, levelIndex);
		}
		if (OnCollectStars != null)
		{
			OnCollectStars();
		}
	}

	public void OnLeaveScene()
	{
	}

	#region #### ETC ####

	private void OnButton(tk2dUIItem _button)
	{
		BMSoundHelper.Play("UIclick", false, 1.0f);

		switch (_button.name)
		{
			case "next":
				Scene.ClosePopup(null);
				// The same order as the unlock above; after the final level it goes to the package
				// screen with true.
				if (levelIndex + 1 < DataContainer<Root>.Data.packageData[packageNum].levels.Length)
				{
					Scene.ChangeTo("PlayScene", packageNum, levelIndex + 1);
				}
				else if (packageNum + 1 < DataContainer<Root>.Data.packageData.Length)
				{
					Scene.ChangeTo("PlayScene", packageNum + 1, 0);
				}
				else
				{
					Scene.ChangeTo("PackageScene", true);
				}
				break;
			case "retry":
				Scene.ClosePopup(null);
				Scene.ChangeTo("PlayScene", packageNum, levelIndex);
				break;
			case "menu":
				Scene.ClosePopup(null);
				Scene.ChangeTo("PackageScene", true);
				break;
		}
	}

	#endregion
}
