/*
 * English text constants for the upgrade panel, controls, best score, level progress, results and
 * the coin shortage tip. Entries containing {0} are composite format templates that take one
 * argument; for example, TOP_SCORE formatted with 120 gives "BEST: 120". RESULT_EXIT_AD and
 * RESULT_EXIT hold the same text.
 */
using UnityEngine;

namespace jalvoLia
{
    public static class LanguageConfig
    {
        public const string FIRE_SPEED = "Fire Speed:";
        public const string FIRE_SPEED_BPS = "Lv ";

        public const string FIRE_POWER = "Fire Power:";
        public const string HEART = "Extra Life:";
        public const string OFFLINE = "Offline Eranings:";
        
        public const string CTRL_TIP = "SWIPE TO SHOOT";
        public const string TOP_SCORE = "BEST: {0}";

        public const string PASS_LEVEL_TTTAL = "PASSING LEVEL  {0}";
        public const string MAIN_WOMMAN = "UPGRADE FIREPOWE";

        public const string RESULT_EXIT_AD = "CONTINUE";
        public const string RESULT_EXIT = "CONTINUE";

        public const string RESULT_PASS = "PASSING";
        public const string RESULT_LEVEL = "LEVEL  {0}";

        public const string TIP_COIN_NOTENOUGH = "Coin Not Enough";
    }

}
