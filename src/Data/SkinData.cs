namespace Data
{
    public class SkinData : Saved<SkinData.Record>
    {
        /// <summary>
        /// state 1 is owned.
        /// </summary>
        public class Record
        {
            public int state;
        }

        public string name;
    }

    /// <summary>
    /// One day's reward: value is the guide or hint count, or the skin index.
    /// </summary>
    public class DailyData
    {
        public DAILYITEM_TYPE type;
        public int value;
    }
}
