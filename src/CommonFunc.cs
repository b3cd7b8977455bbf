/*
 * Static helpers for showing the large loading indicator and for in-app purchases. Purchase looks
 * up a shop item by id, locks the scene, asks the store to buy it, credits every reward package to
 * the wallet on success, and then reports the result to an optional callback.
 */
using UnityEngine;
using UnityEngine.UI;
using PriveLio;
using Data;

public static class CommonFunc
{
    public static void SetIndicatorStyle()
    {
        // 로딩 인디케이터
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
    }

    public static void Purchase(string _bundleName, System.Action<bool> _callback = null)
    {
        // The item supplies the price id, the consumable flag and the reward list used below.
        ShopItem item = Context.UncleBill.GetShopItemByID(_bundleName);

        Scene.Lock("Loading...");
        Store.UncleBill.AskForBuy(
            item.GetPriceID(), item.consumable,
            (bool success) =>
            {
                // Unlock runs first in the callback, so the screen is released on both success and
                // failure.
                Scene.Unlock();
                if (success)
                {
                    foreach (ShopItem.Package package in item.rewards)
                    {
                        // Each package is credited with the source tag "iap", and the wallet is
                        // saved after every gain.
                        Wallet.Gain(package.itemId, package.count, "iap");
                        Wallet.Save();
                    }
                }

                if (_callback != null)
                {
                    // Called after any rewards are granted, with the same success flag.
                    _callback(success);
                }
            });
    }
}
