/*
 * The player's game-wide saved record: where to continue, guide and hint stock, settings, daily
 * reward progress and one-time achievement flags. It is kept as JSON through LoadContext and
 * SaveContext.
 */
namespace Data
{
    public class GameData : Saved<GameData.Record>
    {
        public class Record
        {
            public string lastUpdateVersion = string.Empty;
            public bool isPlaying;
            public int lastPlayedPackageNum;
            public int lastPlayedLevelIndex;

            /// <summary>
            /// These starting values of 3 apply only when no record is saved, because LoadContext
            /// replaces the whole record.
            /// </summary>
            public int guideCount = 3;
            public int usedGuideCount;
            public int hintCount = 3;
            public int currSkinIndex;
            public int controlType;
            public bool isNotificationOn = true;
            public bool isRatePopup;

            public int dailyItemIndex;
            /// <summary>
            /// The "yyyy-MM-dd" date of the last taken daily reward. The empty default never equals
            /// today, so a new player is offered the reward.
            /// </summary>
            public string dailyItemDate = string.Empty;

            public bool isCollect50Stars;
            public bool isCollect150Stars;
            public bool isCollect300Stars;
            public bool isUseFirstGuide;
            public bool isUseTotal10Guide;
            public bool isUseTotal50Guide;
            public bool isChangeControlType;
            public bool isSendFeedback;
            public bool isRateGame;
        }
    }
}
