using System;
using Data;
using UnityEngine;

public class DailyPopupHandler : MonoBehaviour, IGameScene, IHandlerBase
{
	[SerializeField]
	private Transform		dailyItemRoot;

	public void DoDataExchange()
	{
	}

	public void OnEnterScene(object param)
	{
		CreateDailyItem();
	}

	public void OnLeaveScene()
	{
		DestroyDailyItem();
	}

	#region #### ETC ####

	private void OnButton(tk2dUIItem _button)
	{
		BMSoundHelper.Play("UIclick", false, 1.0f);

		switch (_button.name)
		{
			case "check":
				CheckDailyItem();
				break;
		}
	}

	private void CreateDailyItem()
	{
		// One item a day, left to right, 4 units apart.
		for (int i = 0; i < DataContainer<Root>.Data.dailyData.Length; ++i)
		{
			DailyItem t_item = BMPool.GetItem("DailyItem", dailyItemRoot).GetComponent<DailyItem>();
			t_item.transform.localPosition = new Vector3(-12f + 4f * i, 0f, -1f);
			t_item.Set(i, DataContainer<Root>.Data.dailyData[i].type, DataContainer<Root>.Data.dailyData[i].value);
		}
	}

	/// <summary>
	/// Today's item is checked; once its reward popup closes, the reward is granted, the next day's
	/// item becomes today's and the popup closes.
	/// </summary>
	private void CheckDailyItem()
	{
		Root t_data = DataContainer<Root>.Data;
		DailyData t_daily = t_data.dailyData[t_data.gameData.record.dailyItemIndex];

		DailyItem t_item = dailyItemRoot.GetChild(t_data.gameData.record.dailyItemIndex).GetComponent<DailyItem>();
		t_item.SetCheck(t_daily.type, delegate () {
									switch (t_daily.type)
									{
										case DAILYITEM_TYPE.GUIDE:
											t_data.gameData.record.guideCount += t_daily.value;
											break;
										case DAILYITEM_TYPE.HINT:
											t_data.gameData.record.hintCount += t_daily.value;
											break;
										case DAILYITEM_TYPE.SKIN:
											t_data.skinData[t_daily.value].record.state = 1;
											t_data.skinData[t_daily.value].SaveContext();
											break;
									}

									t_data.gameData.record.dailyItemIndex = (t_data.gameData.record.dailyItemIndex + 1) % t_data.dailyData.Length;
									t_data.gameData.record.dailyItemDate = DateTime.Today.ToString("yyyy-MM-dd");
									t_data.gameData.SaveContext();
									Scene.ClosePopup(null);
								});
	}

	private void DestroyDailyItem()
	{
		// BMPool.Abandon reparents the child, so the children are taken from the last one down.
		for (int i = dailyItemRoot.childCount - 1; i >= 0; --i)
		{
			BMPool.Abandon(dailyItemRoot.GetChild(i).gameObject);
		}
	}

	#endregion
}
