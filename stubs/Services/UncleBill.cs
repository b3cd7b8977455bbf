// Stand-in for the app store's billing service. It answers unpaid; only a test's own call to
// AnswerPaid makes it answer paid.
using System;
using UnityEngine;

namespace PriveLio
{
    public static class Store
    {
        public static class UncleBill
        {
            private static bool paid;

            public static int StorePageOpened;

            /// <summary>For tests only.</summary>
            public static void AnswerPaid(bool _paid) { paid = _paid; }

            public static void AskForBuy(string _priceId, bool _consumable, Action<bool> _callback)
            {
                Debug.Log("(store: " + _priceId + (paid ? " paid)" : " not paid)"));
                _callback(paid);
            }

            public static void OpenStore(object _product, bool _review)
            {
                StorePageOpened++;
                Debug.Log("(store page opened)");
            }
        }
    }
}
