using PriveLio;
using UnityEngine;

public class StorePopupHandler : MonoBehaviour, IGameScene, IHandlerBase
{
	[SerializeField]
	private Transform		storeItemRoot;

	public void DoDataExchange()
	{
	}

	public void OnEnterScene(object param)
	{
		CreateStoreItem();
	}

	public void OnLeaveScene()
	{
		DestroyStoreItem();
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

	/// <summary>
	/// The hint bundles of the shop data in their order, then ad-free, then the reward video.
	/// </summary>
	private void CreateStoreItem()
	{
		foreach (ShopItem t_shopItem in Context.UncleBill.Items)
		{
			if (t_shopItem.rewards[0].itemId == "hint")
			{
				AddStoreItem(STORE_TYPE.HINT, t_shopItem.rewards[0].count, t_shopItem.price);
			}
		}
		AddStoreItem(STORE_TYPE.ADFREE, 0, null);
		AddStoreItem(STORE_TYPE.REWARD, 0, null);
	}

	private void AddStoreItem(STORE_TYPE _type, int _count, string _price)
	{
		// Items are listed top down, 4 units apart.
		StoreItem t_item = BMPool.GetItem("StoreItem", storeItemRoot).GetComponent<StoreItem>();
		t_item.transform.localPosition = new Vector3(0f, -4f * (storeItemRoot.childCount - 1), -1f);
		t_item.Set(_type, _count, _price, null);
	}

	private void DestroyStoreItem()
	{
		// BMPool.Abandon reparents the child, so the children are taken from the last one down.
		for (int i = storeItemRoot.childCount - 1; i >= 0; --i)
		{
			BMPool.Abandon(storeItemRoot.GetChild(i).gameObject);
		}
	}

	#endregion
}
