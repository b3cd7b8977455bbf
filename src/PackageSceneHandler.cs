/*
 * Runs the package-selection scene. On entry it may offer the rate popup, then shows the last
 * played package's background and the total star count. It lays out one pooled item per package,
 * scrolls to the last played package and opens the daily popup. Leaving hands every item back to
 * the pool. Escape maps to "exit", which asks for confirmation before quitting. The rate popup
 * leads to a feedback or store prompt, and only a confirmed prompt stops it from coming back.
 */
#pragma warning disable 618

using System;
using Data;
using UnityEngine;

public class PackageSceneHandler : MonoBehaviour, IGameScene, IHandlerBase
{
	[SerializeField]
	private Camera			cam;
	[SerializeField]
	private GameObject		curtain;
	[SerializeField]
	private Transform		packageItemRoot;
	[SerializeField]
	private tk2dTextMesh	starCountText;

	public void DoDataExchange()
	{

	}

	public void OnEnterScene(object param)
	{
		if (!BMSoundHelper.IsPlaying("BGM_Levelscene"))
		{
			BMSoundHelper.PlayBGM("BGM_Levelscene", 0, true, true);
		}

		// The rate popup is considered only when the parameter is true and the player has not yet
		// rated or sent feedback.
		if (param != null && param is bool && (bool)param && 
			DataContainer<Data.Root>.Data.gameData.record.isRatePopup == false)
		{
            // "RateTime" holds the date of the last offer. The "none" default never matches a
            // date, so the first check passes. The date is written before the popup opens, so even
            // a dismissed popup uses up that day.
            string lastDate = PlayerPrefs.GetString("RateTime", "none");
            if (lastDate.Equals(DateTime.Today.ToString()) == false)
            {
                PlayerPrefs.SetString("RateTime", DateTime.Today.ToString());
                OnRatePopup();
            }
        }

		SingletonMonoBehaviour<Director>.Instance.SetGameBG(DataContainer<Data.Root>.Data.gameData.record.lastPlayedPackageNum);

		starCountText.text = DataContainer<Data.Root>.Data.TotalStarCount.ToString();

		CreatePackageItem();
		SortPackageItem();

		SingletonMonoBehaviour<Director>.Instance.OpenDailyPopup();
	}

	public void OnLeaveScene()
	{
		DestroyPackageItem();
	}

	#region #### ETC ####

	private void OnEscape()
	{
		ButtonAction("exit");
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
			case "exit":
				{
					// Only a true answer quits. Any other answer just closes the popup.
					Scene.ShowPopup("CommonPopup", "ExitPopup", delegate (object _param) {
																	if ((bool)_param)
																	{
																		PriveLio.NativeInterface.ApplicationQuit();
																	}
																});
				}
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

	private void CreatePackageItem()
	{
		for (int i = 0; i < DataContainer<Data.Root>.Data.packageData.Length; ++i)
		{
			PackageItem t_item = BMPool.GetItem("PackageItem", packageItemRoot).GetComponent<PackageItem>();
			// The spacing matches the level scene: package i sits at x = -12 + 10 * i.
			t_item.transform.localPosition = new Vector3(-12f + 10f * i, -1f, -1f);
			t_item.Set(i);
		}
	}

	private void SortPackageItem()
	{
		int packageNum = DataContainer<Data.Root>.Data.gameData.record.lastPlayedPackageNum;

		// With N packages, indexes 0 and 1 keep offset 0, and indexes above N - 3 are held at -46.
		// Anything in between gives -8 - 10 * (p - 2), so package 4 gives -28.
		if (packageNum < 2)
		{
			packageItemRoot.transform.localPosition = Vector3.zero;
		}
		else if (packageNum > DataContainer<Data.Root>.Data.packageData.Length - 1 - 2)
		{
			packageItemRoot.transform.localPosition = Vector3.right * -46f;
		}
		else
		{
			packageItemRoot.transform.localPosition = Vector3.right * (-8f - 10f * (packageNum - 2));
		}
	}

	private void DestroyPackageItem()
	{
		// BMPool.Abandon reparents the child, so the children are taken from the last one down.
		for (int i = packageItemRoot.childCount - 1; i >= 0; --i)
		{
			BMPool.Abandon(packageItemRoot.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// 리뷰 팝업 차례
	/// </summary>
	private void OnRatePopup()
	{
		// The first popup returns a string choice. Only "Feedback" and "Rate" open a second popup,
		// and isRatePopup is saved as true only when that second popup is confirmed. Declining
		// leaves the offer open for a later day.
		Scene.ShowPopup("CommonPopup", "RatePopup", delegate (object _param) {
														if (_param != null && _param is string)
														{
															switch (_param.ToString())
															{
																case "Feedback":
																	{
																		Scene.ShowPopup("CommonPopup", "Feedback", delegate (object _result) {
																														if ((bool)_result)
																														{																	
																															BMCommon.Share.SendFeedback();

																															DataContainer<Data.Root>.Data.gameData.record.isRatePopup = true;
																															DataContainer<Data.Root>.Data.gameData.SaveContext();
																														}
																													});
																	}
																	break;
																case "Rate":
																	{
																		Scene.ShowPopup("CommonPopup", "Rate", delegate (object _result) {
																														if ((bool)_result)
																														{
																															PriveLio.Store.UncleBill.OpenStore(null, true);

																															DataContainer<Data.Root>.Data.gameData.record.isRatePopup = true;
																															DataContainer<Data.Root>.Data.gameData.SaveContext();
																														}
																											});
																	}
																	break;
																default:
																	break;
															}
														}
													});
	}

	#endregion
}
