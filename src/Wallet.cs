using UnityEngine;

namespace PriveLio
{
    /// <summary>
    /// Item counts by item id, kept in PlayerPrefs.
    /// </summary>
    public static class Wallet
    {
        public static void Gain(string _itemId, int _count, string _reason)
        {
            // Adds to the stored count: 2 held plus 3 stores 5. Save writes PlayerPrefs to disk.
            PlayerPrefs.SetInt("Wallet_" + _itemId, GetItemCount(_itemId) + _count);
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }

        public static int GetItemCount(string _itemId)
        {
            return PlayerPrefs.GetInt("Wallet_" + _itemId, 0);
        }
    }
}
