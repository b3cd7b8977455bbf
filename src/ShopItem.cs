namespace PriveLio
{
    /// <summary>
    /// A product of the shop data and the items that buying it gives.
    /// </summary>
    public class ShopItem
    {
        public class Package
        {
            public string itemId;
            public int count;
        }

        public string id;
        public string priceId;
        public string price;
        public bool consumable;
        public Package[] rewards;

        public string GetPriceID()
        {
            return priceId;
        }
    }
}
