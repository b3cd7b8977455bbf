/*
 * Assembles the game's data. The packages, skins and daily rewards are read from JSON files, then
 * each item's saved record is loaded under a key built from its index. The same serializer options
 * are used for saved records, so both read the same way.
 */
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

namespace Data
{
    public class Root
    {
        /// <summary>
        /// IncludeFields is needed because the data and record classes use public fields. The
        /// converter reads and writes enums by name, e.g. "LONG".
        /// </summary>
        internal static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

        public GameData gameData;
        public PackageData[] packageData;
        public SkinData[] skinData;
        public DailyData[] dailyData;

        public int TotalStarCount
        {
            get { return packageData.Sum(p => p.EarnedStarCount); }
        }

        /// <summary>
        /// Reads a data file of Resources/Data.
        /// </summary>
        public static T Read<T>(string _name)
        {
            return JsonSerializer.Deserialize<T>((Resources.Load("Data/" + _name) as TextAsset).text, json);
        }

        /// <summary>
        /// The static data with the records saved so far. Package 0, its level 0 and skin 0 are
        /// always open.
        /// </summary>
        public static Root Load()
        {
            Root t_root = new Root
            {
                gameData = new GameData(),
                packageData = Read<PackageData[]>("packages"),
                skinData = Read<SkinData[]>("skins"),
                dailyData = Read<DailyData[]>("daily"),
            };

            t_root.gameData.LoadContext("Game");
            for (int i = 0; i < t_root.packageData.Length; ++i)
            {
                // Keys follow array positions: package 1 is "Package1" and its level 2 is
                // "Level1_2". Reordering the data files attaches saved records to other items.
                t_root.packageData[i].LoadContext("Package" + i);
                for (int j = 0; j < t_root.packageData[i].levels.Length; ++j)
                {
                    t_root.packageData[i].levels[j].LoadContext("Level" + i + "_" + j);
                }
            }
            for (int i = 0; i < t_root.skinData.Length; ++i)
            {
                t_root.skinData[i].LoadContext("Skin" + i);
            }

            // Set after loading, so a saved record cannot close them. These values are only in
            // memory until something saves those items.
            t_root.packageData[0].record.isOpened = true;
            t_root.packageData[0].levels[0].record.isOpened = true;
            t_root.skinData[0].record.state = 1;
            return t_root;
        }
    }
}
