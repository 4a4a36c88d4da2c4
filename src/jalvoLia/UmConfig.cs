/*
 * Analytics vocabulary: event names paired with "key@value" parameter strings, passed together as
 * arguments to AnalyzeSdk.OnEventByArgs. Entries containing {0} are string.Format templates; the
 * rest are fixed type values. SetCommonParam snapshots the current game state into seven shared
 * parameters and returns a new list, which callers extend with an event-specific entry before
 * converting it to an array.
 */
using System.Collections.Generic;

namespace jalvoLia
{
    public class UmConfig
    {
        #region 游戏过程公共参数

        /// <summary>
        /// Templates for the shared parameters; lvId 3 formats as "lvId@3". SetCommonParam fills
        /// all seven in this order.
        /// </summary>
        public const string GAME_COMMOND_PARAM_LvId = "lvId@{0}";
        public const string GAME_COMMOND_PARAM_FailedTimes = "failedTimes@{0}";
        public const string GAME_COMMOND_PARAM_CurGold = "curGold@{0}";
        public const string GAME_COMMOND_PARAM_SpeedLv = "speedLv@{0}";
        public const string GAME_COMMOND_PARAM_FireLv = "fireLv@{0}";
        public const string GAME_COMMOND_PARAM_TotalFireValue = "totalFireValue@{0}";
        public const string GAME_COMMOND_PARAM_Life = "life@{0}";

        #endregion

        #region 游戏基础

        // 游戏启动时间
        public const string GAMEBASELOAD = "GameBaseLoad";
        /// <summary>
        /// Each of the four events in this region has a _FIRST and a _NOT_FIRST type value.
        /// </summary>
        public const string GAMEBASELOAD_FIRST = "type@新手启动游戏";
        public const string GAMEBASELOAD_NOT_FIRST = "type@启动游戏";

        //游戏加载时间
        public const string GAMEBASELOADTIME = "GameBaseLoadTime";
        public const string GAMEBASELOADTIME_FIRST = "type@新手第一次加载";
        public const string GAMEBASELOADTIME_NOT_FIRST = "type@加载";

        // 游戏加载成功
        public const string GAMEBASELOADSUC = "GameBaseLoadSuc";
        public const string GAMEBASELOADSUC_FIRST = "type@新手登录首页";
        public const string GAMEBASELOADSUC_NOT_FIRST = "type@登录首页";

        // 游戏开始战斗（保证只有点击开始战斗算入）
        public const string GAMEBASEBATTLE = "GameBaseBattle";
        public const string GAMEBASEBATTLE_FIRST = "type@新手战斗";
        public const string GAMEBASEBATTLE_NOT_FIRST = "type@战斗";

        public const string START_BATTLE = "StartBattle";

        #endregion

        #region 游戏行为

        /// <summary>
        /// Event name for button clicks; the CLICK_ constants below are its type values, as when
        /// the result screen sends CLICK with CLICK_AGAIN.
        /// </summary>
        public const string CLICK = "Click";

        public const string CLICK_FIRESPEED_TAB = "type@发射速度Tab";

        public const string CLICK_FIRESPEED_UPDATEGRADE = "type@发射速度升级按钮";

        public const string CLICK_FIREPOWER_TAB = "type@火力Tab";

        public const string CLICK_FIREPOWER_UPDATEGRADE = "type@火力升级按钮";

        public const string CLICK_HEART_TAB = "type@生命Tab";

        public const string CLICK_HEART_UPDATEGRADE = "type@点击生命按钮";

        public const string CLICK_OFFLINE_TAB = "type@离线Tab";

        public const string CLICK_OFFLINE_UPDATEGRADE = "type@点击离线按钮";

        public const string CLICK_PAUSE = "type@暂停按钮";

        public const string CLICK_AGAIN = "type@重玩";

        public const string CLICK_CONTINUE = "type@复活";

        public const string CLICK_RESULT = "type@结算获取金币";

        #endregion

        #region 游戏结束

        // 游戏胜利事件
        public const string BATTLESUC = "BattleSuc";

        /// <summary>
        /// Format templates that callers fill with the fail count and the level.
        /// </summary>
        public const string BATTLESUC_FAILTIMES = "failedtimes@{0}";

        public const string BATTLESUC_LEVEL = "lvId@{0}";

        // 游戏失败
        public const string BATTLEFAILED = "BattleFailed";

        public const string BATTLEFAILED_PROGRESS = "progress@{0}";

        public const string BATTLEFAILED_LEVEL = "lvId@{0}";

        // 游戏重试
        public const string BATTLERETRY = "BattleRetry";

        public const string BATTLERETRY_PROGRESS = "progress@{0}";

        public const string BATTLERETRY_LEVEL = "lvId@{0}";

        public const string BATTLERETRY_USEITEM = "useItem@{0}";

        #endregion

        #region 养成分析

        /// <summary>
        /// Upgrade event; each of the four upgrade kinds has a type value plus level, fail-count,
        /// cost and gold templates.
        /// </summary>
        public const string GROWNUP = "Grownup";

        public const string GROWNUP_FIRESPEED = "type@射速";

        public const string GROWNUP_FIRESPEED_LEVEL = "lvId@{0}";

        public const string GROWNUP_FIRESPEED_FAILTIMES = "failedTimes@{0}";

        public const string GROWNUP_FIRESPEED_COST = "cost@{0}";

        public const string GROWNUP_FIRESPEED_GOLD = "curGold@{0}";

        public const string GROWNUP_FIREPOWER = "type@火力";

        public const string GROWNUP_FIERPOWER_LEVEL = "lvId@{0}";

        public const string GROWNUP_FIERPOWER_FAILTIMES = "failedTimes@{0}";

        public const string GROWNUP_FIERPOWER_COST = "cost@{0}";

        public const string GROWNUP_FIERPOWER_GOLD = "curGold@{0}";

        public const string GROWNUP_HEART = "type@生命";

        public const string GROWNUP_HEART_LEVEL = "lvId@{0}";

        public const string GROWNUP_HEART_FAILTIMES = "failedTimes@{0}";

        public const string GROWNUP_HEART_COST = "cost@{0}";

        public const string GROWNUP_HEART_GOLD = "curGold@{0}";

        public const string GROWNUP_OFFLINE = "type@离线";

        public const string GROWNUP_OFFLINE_LEVEL = "lvId@{0}";

        public const string GROWNUP_OFFLINE_FAILTIMES = "failedTimes@{0}";

        public const string GROWNUP_OFFLINE_COST = "cost@{0}";

        public const string GROWNUP_OFFLINE_GOLD = "curGold@{0}";

        #endregion

        #region 广告分析

        /// <summary>
        /// Rewarded-video event; the result screen sends it with ADSVIDEOREWARD_CONTINUE or
        /// ADSVIDEOREWARD_RESULT after a video completes.
        /// </summary>
        public const string ADSVIDEOREWARD = "ADSVideoReward";

        public const string ADSVIDEOREWARD_FIRESPEED = "type@射速升级";

        public const string ADSVIDEOREWARD_FIREPOWER = "type@火力升级";

        public const string ADSVIDEOREWARD_HEART = "type@生命+1";

        public const string ADSVIDEOREWARD_OFFLINE = "type@离线升级";

        public const string ADSVIDEOREWARD_CONTINUE = "type@复活";

        public const string ADSVIDEOREWARD_RESULT = "type@结算界面获取金币";

        /// <summary>
        /// Interstitial event; ADSVIDEOSCREEN_SUCCESS is sent after an interstitial on the Womman
        /// panel.
        /// </summary>
        public const string ADSVIDEOSCREEN = "ADSVideoScreen";

        public const string ADSVIDEOSCREEN_SUCCESS = "type@关卡胜利";

        public const string ADSVIDEOSCREEN_FAIL = "type@关卡失败后";

        public const string ADSVIDEOSCREEN_PAUSE = "type@点击暂停";

        /// <summary>
        /// Sent when a needed ad is not loaded; the type value tells video apart from interstitial.
        /// </summary>
        public const string GETADSFAILED = "GetADSFailed";

        public const string GETADSFAILED_VIDEO = "type@1";

        public const string GETADSFAILED_INTER = "type@2";

        #endregion

        /// <summary>
        /// Builds a new list on each call, so callers may Add to it freely. totalFireValue is a
        /// string because callers pass an already formatted value.
        /// </summary>
        private static List<string> SetCommonParam(int lvId, int failedTimes, int curGold, int speedLv, int fireLv,
            string totalFireValue, int life)
        {
            List<string> list = new List<string>();
            list.Add(string.Format(GAME_COMMOND_PARAM_LvId, lvId));
            list.Add(string.Format(GAME_COMMOND_PARAM_FailedTimes, failedTimes));
            list.Add(string.Format(GAME_COMMOND_PARAM_CurGold, curGold));
            list.Add(string.Format(GAME_COMMOND_PARAM_SpeedLv, speedLv));
            list.Add(string.Format(GAME_COMMOND_PARAM_FireLv, fireLv));
            list.Add(string.Format(GAME_COMMOND_PARAM_TotalFireValue, totalFireValue));
            list.Add(string.Format(GAME_COMMOND_PARAM_Life, life));
            return list;
        }


        public static List<string> SetCommonParam()
        {
            // Reads GameGlobalData when called, so the values reflect state at that moment; inside
            // an ad callback, that is the state after the ad.
            return SetCommonParam(GameGlobalData.CurLevel, GameGlobalData.FailCount, GameGlobalData.CurCoin,
                GameGlobalData.FireSpeedLevel, GameGlobalData.FirePowerLevel,
                Singleton<PlayerManager>.Instance.GetOutputFire().ToString(), GameGlobalData.CurHeart);
        }
    }
}
