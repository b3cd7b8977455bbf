/*
 * Runs the level-selection scene. On entry it starts the level music if it is not already playing
 * and decides which package to show, either from an int parameter or from the saved last-played
 * package. A newly chosen package is written to the save with its level index reset to 0. The
 * method then scrolls the row, fills it with pooled level items and opens the daily popup. Leaving
 * the scene hands every item back to the pool. Escape and UI buttons both go through ButtonAction,
 * which is keyed by the button object's name.
 */
#pragma warning disable 618

using UnityEngine;

public class LevelSceneHandler : MonoBehaviour, IGameScene, IHandlerBase
{
	[SerializeField]
	private Camera			cam;
	[SerializeField]
	private GameObject		curtain;
	[SerializeField]
	private Transform		levelItemRoot;
	[SerializeField]
	private tk2dTextMesh	stageTileText;
	[SerializeField]
	private tk2dTextMesh	starCountText;

	private int				packageNum = 0;
	private int				prevPackageNum = -1;	// 스크롤을 이동했을 경우 이전 스테이지 기억하고 있을 변수

	public void DoDataExchange()
	{
	}

	public void OnEnterScene(object param)
	{
		if (!BMSoundHelper.IsPlaying("BGM_Levelscene"))
		{
			BMSoundHelper.PlayBGM("BGM_Levelscene", 0, true, true);
		}

		prevPackageNum = DataContainer<Data.Root>.Data.gameData.record.lastPlayedPackageNum;
		// An int parameter that differs from the saved package counts as a fresh pick, so the
		// scroll resets to the start. The same package instead restores the scroll from the last
		// played level. Any other parameter falls back to the saved package.
		if (param != null && param is int)
		{
			packageNum = (int)param;
			SingletonMonoBehaviour<Director>.Instance.SetGameBG(packageNum);

			// 최초 패키지를 클릭했을 경우
			if (packageNum != prevPackageNum)
			{
				prevPackageNum = packageNum;
				DataContainer<Data.Root>.Data.gameData.record.lastPlayedPackageNum = packageNum;
				DataContainer<Data.Root>.Data.gameData.record.lastPlayedLevelIndex = 0;
				DataContainer<Data.Root>.Data.gameData.SaveContext();

				levelItemRoot.transform.localPosition = Vector3.zero;
			}
			else
			{
				SortLevelItem();
			}
		}
		else
		{
			packageNum = DataContainer<Data.Root>.Data.gameData.record.lastPlayedPackageNum;
			SortLevelItem();
		}

		// Both branches above leave lastPlayedPackageNum equal to packageNum, so this shows the
		// same background as packageNum.
		SingletonMonoBehaviour<Director>.Instance.SetGameBG(DataContainer<Data.Root>.Data.gameData.record.lastPlayedPackageNum);

		stageTileText.text = DataContainer<Data.Root>.Data.packageData[packageNum].display;
		starCountText.text = DataContainer<Data.Root>.Data.TotalStarCount.ToString();

		CreateLevelItem();

		SingletonMonoBehaviour<Director>.Instance.OpenDailyPopup();
	}

	public void OnLeaveScene()
	{
		DestroyLevelItem();
	}

	#region #### ETC ####

	private void OnEscape()
	{
		ButtonAction("back");
	}

	private void OnButton(tk2dUIItem _button)
	{
		ButtonAction(_button.name);
	}

	/// <summary>
	/// Names that match no case only play the click sound.
	/// </summary>
	private void ButtonAction(string _buttonName)
	{
		BMSoundHelper.Play("UIclick", false, 1.0f);

		switch (_buttonName)
		{
			case "back":
				Scene.ChangeTo("PackageScene", null);
				break;
			case "quest":
				Scene.ShowPopup("QuestPopup", null, null);
				break;
			case "shop":
				Scene.ShowPopup("StorePopup", null, null);
				break;
			case "setting":
				Scene.ShowPopup("SettingPopup", null, null);
				break;
		}
	}

	private void CreateLevelItem()
	{
		for (int i = 0; i < DataContainer<Data.Root>.Data.packageData[packageNum].levels.Length; ++i)
		{
			LevelItem t_item = BMPool.GetItem("LevelItem", levelItemRoot).GetComponent<LevelItem>();
			// Items sit 10 units apart, starting at x = -12, so level 0 is at -12 and level 3 is
			// at 18.
			t_item.transform.localPosition = new Vector3(-12f + 10f * i, -1f, -1f);
			t_item.Set(packageNum, i);
		}
	}

	private void SortLevelItem()
	{
		int level = DataContainer<Data.Root>.Data.gameData.record.lastPlayedLevelIndex;

		// The root shifts so the last played level stays in view. Levels 0 to 2 keep offset 0.
		// Level 5 gives -18 - 10 * 2 = -38, and level 16 gives -148. Anything above 16 is held at
		// -166.
		if (level < 3)
		{
			levelItemRoot.transform.localPosition = Vector3.zero;
		}
		else if (level > 16)
		{
			levelItemRoot.transform.localPosition = Vector3.right * -166f;
		}
		else
		{
			levelItemRoot.transform.localPosition = new Vector3(-18f - 10f * (level - 3), 0f, 0f);
		}
	}

	private void DestroyLevelItem()
	{
		// BMPool.Abandon reparents the child, so the children are taken from the last one down.
		for (int i = levelItemRoot.childCount - 1; i >= 0; --i)
		{
			BMPool.Abandon(levelItemRoot.GetChild(i).gameObject);
		}
	}

	#endregion
}
