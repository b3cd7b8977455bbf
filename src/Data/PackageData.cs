using System.Linq;

namespace Data
{
    public class PackageData : Saved<PackageData.Record>
    {
        public class Record
        {
            public bool isOpened;
        }

        public string display;
        public LevelData[] levels;

        public int EarnedStarCount
        {
            get { return levels.Sum(l => l.record.earnedStar); }
        }

        /// <summary>
        /// Three stars a level.
        /// </summary>
        public int TotalStarCount
        {
            get { return levels.Length * 3; }
        }
    }

    /// <summary>
    /// A level: map rows of TILE_TYPE digits, top row first (row r is grid y = rows - 1 - r),
    /// the effect points of a tile as {x, y, then x,y pairs}, and the hint as U/R/D/L moves.
    /// </summary>
    public class LevelData : Saved<LevelData.Record>
    {
        public class Record
        {
            public int earnedStar;
            public int bestMove = 9999;
            public bool isOpened;
        }

        public CUBE_TYPE cubeType;
        public int[] start;
        public int designMove;
        public string hint;
        public string[] map;
        public int[][] effects;
    }
}
