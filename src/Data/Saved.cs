using System.Text.Json;
using UnityEngine;

namespace Data
{
    /// <summary>
    /// Data whose record is saved in PlayerPrefs, as JSON under its key.
    /// </summary>
    public class Saved<TRecord> where TRecord : new()
    {
        public TRecord record = new TRecord();

        private string key;

        public void LoadContext(string _key)
        {
            key = _key;
            if (PlayerPrefs.HasKey(key))
            {
                record = JsonSerializer.Deserialize<TRecord>(PlayerPrefs.GetString(key), Root.json);
            }
        }

        public void SaveContext()
        {
            PlayerPrefs.SetString(key, JsonSerializer.Serialize(record, Root.json));
        }
    }
}
