/*
 * Drives one recycled store row. Set hides every icon and button, then shows those for the row's
 * STORE_TYPE and stores the type and count. Select acts on that type. A hint purchase adds the
 * count to the saved hint total. The ad-free purchase stops ads and marks the row as purchased.
 * The reward row plays a video and grants one guide. Buttons are turned on or off through
 * SetButtonEnabled.
 */
using System;
using UnityEngine;

public class StoreItem : BMRecycler
{
	[SerializeField]
	private GameObject[]		iconObj;
	[SerializeField]
	private tk2dTextMesh		countText;
	[SerializeField]
	private tk2dTextMesh		priceText;
	[SerializeField]
	private tk2dTextMesh		rewardText;
	[SerializeField]
	private GameObject[]		buttonObjs;

	private STORE_TYPE			type;
	private int					count;
	private Action				action;

	public void Set(STORE_TYPE _type, int _count, string _price, Action _action)
	{
		type = _type;
		count = _count;

		// The row is reused, so everything from an earlier Set is hidden before the current type's
		// parts are shown.
		for (int i = 0; i < iconObj.Length; ++i)
		{
			iconObj[i].SetActive(false);
		}

		for (int i = 0; i < buttonObjs.Length; ++i)
		{
			buttonObjs[i].SetActive(false);
		}

		switch (type)
		{
			case STORE_TYPE.HINT:
			{
				iconObj[0].SetActive(true);
				countText.text = _count.ToString();
				buttonObjs[0].SetActive(true);
				priceText.text = _price;
			}
			break;

			case STORE_TYPE.ADFREE:
			{
				iconObj[1].SetActive(true);
				buttonObjs[0].SetActive(true);

				// An ad-free count above zero in the wallet means it was already bought. In that
				// case the price text is replaced and the button is disabled. Otherwise a fixed
				// price is shown and _price is not used.
				if (PriveLio.Wallet.GetItemCount("adfree") > 0)
				{
					ShowAdFreePurchased();
				}
				else
				{
					priceText.text = "$1.99";
					SetButtonEnabled(buttonObjs[0], true);
				}
			}
			break;

			case STORE_TYPE.REWARD:
			{
				iconObj[2].SetActive(true);
				buttonObjs[1].SetActive(true);
				RefreshRewardButton();
			}
			break;
		}

		action = _action;
	}

	private void Select()
	{
		BMSoundHelper.Play("UIclick", false, 1f);

		switch (type)
		{
			case STORE_TYPE.HINT:
			{
				// The product id is "hint" followed by the count, so a count of 10 buys "hint10".
				CommonFunc.Purchase("hint" + count, delegate (bool success) {
														if (success)
														{
															DataContainer<Data.Root>.Data.gameData.record.hintCount += count;
															DataContainer<Data.Root>.Data.gameData.SaveContext();
														}
													});
			}
			break;

			case STORE_TYPE.ADFREE:
			{
				CommonFunc.Purchase("adfree", delegate (bool success) {
												if (success)
												{
													PriveLio.Context.AdManager.Stop();
													ShowAdFreePurchased();
												}
											});
			}
			break;

			case STORE_TYPE.REWARD:
			{
				// When no video is ready, selecting the reward row does nothing.
				if (PriveLio.Context.AdManager.IsPossibleToShowVideo())
				{
					PriveLio.Context.AdManager.ShowVideo("videoReward", delegate (bool success) {
																			// Interstitials are skipped for 30 seconds after the
																			// video, whether or not it succeeded. The button is
																			// then refreshed for the next video.
																			PriveLio.Context.AdManager.SkipInterstitial(30f);
																			if (success)
																			{
																				DataContainer<Data.Root>.Data.gameData.record.guideCount++;
																				DataContainer<Data.Root>.Data.gameData.SaveContext();
																				Scene.ShowPopup("CommonPopup", "RewardGuidePopup", null);
																			}
																			RefreshRewardButton();
																		}, 0);
				}
			}
			break;
		}
	}

	private void ShowAdFreePurchased()
	{
		priceText.text = "Purchased";
		// The smaller scale fits the longer word into the price label.
		priceText.scale = Vector3.one * 0.7f;
		SetButtonEnabled(buttonObjs[0], false);
	}

	private void RefreshRewardButton()
	{
		bool isVideoReady = PriveLio.Context.AdManager.IsPossibleToShowVideo();
		rewardText.text = isVideoReady ? "Watch video\nget free Guide" : "Please wait\na moment";
		SetButtonEnabled(buttonObjs[1], isVideoReady);
	}

	private void SetButtonEnabled(GameObject _button, bool _enabled)
	{
		// The grey sprite and the disabled collider go together, so a greyed button also stops
		// receiving clicks.
		_button.GetComponent<tk2dSlicedSprite>().spriteName = _enabled ? "btn_square_green" : "btn_square_grey";
		_button.GetComponent<BoxCollider>().enabled = _enabled;
	}
}
