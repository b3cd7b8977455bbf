using System.Linq;

namespace PriveLio
{
    public static class Context
    {
        public static readonly Shop UncleBill = new Shop();
        public static readonly AdManager AdManager = new AdManager();

        /// <summary>
        /// The products of the shop data.
        /// </summary>
        public class Shop
        {
            private ShopItem[] items;

            public ShopItem[] Items
            {
                get { return items ?? (items = Data.Root.Read<ShopItem[]>("shop")); }
            }

            /// <summary>
            /// Null for an unknown id.
            /// </summary>
            public ShopItem GetShopItemByID(string _id)
            {
                return Items.FirstOrDefault(i => i.id == _id);
            }
        }
    }
}
