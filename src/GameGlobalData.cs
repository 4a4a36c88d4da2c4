/*
 * Holds the game's shared state as static fields: tuning constants, counters for the current
 * round, saved progress and upgrade levels. Values that must survive a restart are read once by
 * InitPlayerPrefs. The matching Set and Add methods write them back to PlayerPrefs on each change,
 * while round-only values such as CurScore and TempCoin stay in memory. Several setters also send
 * a notification through ApplicationFacade so listeners can refresh. The upgrade getters and
 * AddCurLevel index the tables on the GameJson singleton, so GameJson.Init must run before them.
 * The ad section keeps an in-memory millisecond timestamp that spaces out interstitial ads.
 */
using jalvoLia;
using UnityEngine;

/// <summary>
/// 游戏全局数据（GameGlobalData）
/// </summary>
public static class GameGlobalData
{
    #region 广告配置
    /// <summary>平台标识</summary>
    public const string AD_APPKEY = "YOUR_AD_APPKEY";
    /// <summary>平台密钥</summary>
    public const string AD_SECRET = "YOUR_AD_SECRET";
    /// <summary>渠道标识</summary>
    public const string AD_CHANNEL = "releaseAndoird";
    /// <summary>Banner广告位</summary>
    public const string AD_BANNER = "";
    /// <summary>插屏广告位</summary>
    public const string AD_INTER = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    /// <summary>激励广告位</summary>
    public const string AD_VEDIO = "YOUR_REWARDED_AD_UNIT_ID";
    #endregion

    /// <summary>
    /// 游戏时间流速
    /// </summary>
    public const float GAME_TIMESCALE = 1;
    /// <summary>
    /// 游戏时间流速 倍数0.55
    /// </summary>
    public const float GAME_TIMESCALE_SLOW = 0.55f;

    /// <summary>
    /// 游戏默认玩家大小
    /// </summary>
    public const float PLAYER_SIZE = 0.9f;
    /// <summary>
    /// 游戏默认玩家初始位置
    /// </summary>
    public static readonly Vector3 Player_InitPos = new Vector3(0, -4.7f, 0);

    /// <summary>
    /// 小球阴影位置
    /// </summary>
    public const float BALL_SHADOW_Y = -6.2f;
    /// <summary>
    /// 当前球Z轴坐标偏移
    /// </summary>
    public static int CurBallOffsetZ = 0;

    /// <summary>
    /// 界面高度
    /// </summary>
    public const float SCENE_HEIGHT = 19.2f;
    /// <summary>
    /// 界面高度/2
    /// </summary>
    public const float SCENE_HEIGHT_HALF = 9.6f;

    /// <summary>
    /// 平台高度
    /// </summary>
    public const float PLATFORM_HEIGHT = 3.1f;

    /// <summary>
    /// 阴影显示范围
    /// </summary>
    public const float SHADOW_BORDER = 1f;

    #region 资源动态设置预设 参数
    /// <summary>小球Z轴出生层</summary>
    public const int BALL_OFFSET_Z = 2;
    /// <summary>小球x轴出生位置</summary>
    public const int BALL_INIT_X = 6;
    /// <summary>小球初始y高度</summary>
    public const float BALL_INIT_Y = 11;
    /// <summary>小球下落坐标X</summary>
    public const float BALL_FALL_X = 4;
    /// <summary>当前等级</summary>
    public static int CurLevel = 0;
    /// <summary>当前分数</summary>
    public static int CurScore = 0;
    /// <summary>当前最好分数</summary>
    public static int TopScore = 0;
    /// <summary>当前金币数量</summary>
    public static int CurCoin = 0;
    /// <summary>当前体力数量</summary>
    public static int CurHeart = 1;
    /// <summary>临时金币</summary>
    public static int TempCoin = 0;
    /// <summary>本次获得金币</summary>
    public static int CurGetCoin = 0;
    /// <summary>失败次数</summary>
    public static int FailCount = 0;
    /// <summary>命中次数</summary>
    public static int HitCount = 0;
    /// <summary>显示次数</summary>
    public static int ShowValue = 0;
    /// <summary>玩家类型 0第一次玩 1正常玩</summary>
    public static int PlayerType = 0;
    /// <summary>第一次返回死亡状态</summary>
    public static int FirstDie = 0;
    /// <summary>移动距离</summary>
    public static float MoveDistance = 0;
    public const float FIRE_SPEED_MAX1 = 0.05f;
    public const float FIRE_SPEED_MAX2 = 0.05f;
    /// <summary>需要命中次数</summary>
    public static int NeedHitCount = 0;
    /// <summary>游戏结束时间戳</summary>
    public static int GameEndTime = 0;
    /// <summary>当前关卡类型</summary>
    public static LevelType LevelType = global::LevelType.Common;
    /// <summary>
    /// 替换小球出多次的数值
    /// </summary>
    public const float PassDelayTime_1 = 0.25f;
    /// <summary>
    /// The second delay of the pair, slightly shorter than PassDelayTime_1 (0.2 against 0.25).
    /// </summary>
    public const float PassDelayTime_2 = 0.2f;

    /// <summary>游戏暂停</summary>
    public static bool IsGamePause = false;
    /// <summary>是否播放声音</summary>
    public static bool IsMusice = true;
    /// <summary>第一次购买时的体力级别</summary>
    public static int FirstBuyHeartLevel = -1;

    /// <summary>玩家死亡</summary>
    public static bool IsDie = false;
    /// <summary>玩家受伤</summary>
    public static bool IsHurt = false;
    /// <summary>小球是冰块</summary>
    public static bool IsIce = false;
    /// <summary>冰块坐标</summary>
    public const float ICE_BALL_POS = -1f;
    /// <summary>球减速保护时间</summary>
    public static bool IsProtect = false;
    /// <summary>游戏是否开始</summary>
    public static bool startGame = false;

    /// <summary>
    /// 当前游戏状态
    /// </summary>
    public static GameState GameState = global::GameState.Main;

    /// <summary>身体震动</summary>
    public static bool IsLayerShake = false;
    /// <summary>
    /// Integer flag values for the 0/1 states kept in PlayerPrefs, such as FirstDie, PlayerType and
    /// GradeState, since PlayerPrefs stores ints and has no bool type.
    /// </summary>
    public const int NO = 0;
    public const int YES = 1;

    /// <summary>物件点击按下的位置</summary>
    public static Vector3 ClickStartPos = Vector3.zero;
    /// <summary>物件隐藏位置</summary>
    public static Vector2 GameItemHidePos = Vector2.one * 2000;
    /// <summary>道具冷却时间</summary>
    public const float ITEM_CD = 12f;
    /// <summary>小球产生间隔时间</summary>
    public const float BALL_SPAWN_TIME = 2f;
    /// <summary>道具阴影 大小</summary>
    public static Vector3 PropsShadowScale = new Vector3(7.65f, 1, 1);
    /// <summary>
    /// Two horizontal force values of equal size and opposite sign.
    /// </summary>
    public static float[] PropsForceXs = { 100, -100 };
    public static Vector2 UpdateGradeBtnPos;
    /// <summary>第一次启动游戏</summary>
    public static bool IsFirstStart = true;
    /// <summary>发射球的颜色</summary>
    public static Color CurBulletColor;
    /// <summary>
    /// Channels are written as 0-255 and divided by 255f because Unity's Color takes components
    /// from 0 to 1. The f suffix keeps the division in floating point, since 111 / 255 in integers
    /// would give 0. Alpha is 1, fully opaque.
    /// </summary>
    public static readonly Color BallColor_0 = new Color(111 / 255f, 227 / 255f, 54 / 255f, 1);
    public static readonly Color BallColor_1 = new Color(24 / 255f, 185 / 255f, 232 / 255f, 1);
    public static readonly Color BallColor_2 = new Color(25 / 255f, 108 / 255f, 231 / 255f, 1);
    public static readonly Color BallColor_3 = new Color(234 / 255f, 25 / 255f, 132 / 255f, 1);
    public static readonly Color BallColor_4 = new Color(243 / 255f, 31 / 255f, 29 / 255f, 1);

    /// <summary>武器类型H20间隔</summary>
    public static int ItemType_Weapon_H_Record = 20;
    /// <summary>掉落武器</summary>
    public static bool HasDropWeapon = false;
    /// <summary>道具掉落最大数量</summary>
    public const int PROPITEMCOUNTMAX = 2;
    /// <summary>道具掉落数量</summary>
    public static int PropItemCount = 0;
    /// <summary>颜色红色值</summary>
    public static int BallRedValue;
    /// <summary>当局合计金币</summary>
    public static int CurTotalCoin = 0;
    #endregion

    #region 商城入口
    /// <summary>0:没有 1：已点击</summary>
    public static int GradeState = 0;
    public const int GRADE_LEVEL = 3;
    /// <summary>
    /// True only once GradeState equals YES (1). The default 0 and any other stored value read as
    /// not clicked.
    /// </summary>
    public static bool IsGraded()
    {
        return GradeState == YES;
    }

    public static void SetGradeState(int value)
    {
        GradeState = value;
        // Saved at once so that InitPlayerPrefs restores the state on the next launch.
        PlayerPrefs.SetInt("GradeState", value);
    }
    #endregion

    #region 公共
    /// <summary>链接</summary>
    public const string GARDE_URL = "https://play.google.com/store/apps/details?id=com.example.game";
    #endregion

    #region 广告版本相关

    /// <summary>枪升级次数</summary>
    public static int UpGradeFireSpeedCount = 0;
    /// <summary>枪升级次数上限</summary>
    public static int UpGradeFireSpeedMax = 1;

    /// <summary>子弹升级次数</summary>
    public static int UpGradeFirePowerCount = 0;
    /// <summary>子弹升级次数上限</summary>
    public static int UpGradeFirePowerMax = 1;

    /// <summary>离线升级次数</summary>
    public static int UpGradeOfflineCount = 0;
    /// <summary>离线升级次数上限</summary>
    public static int UpGradeOfflineMax = 1;

    /// <summary>失败关卡</summary>
    public static int[] FailLevel = { 10, 20, 21 };
    /// <summary>失败次数</summary>
    public static int[] FailCountMax = { 5, 3, 2 };
    /// <summary>广告失败次数</summary>
    public static int AdFailCount = 0;
    /// <summary>通过关卡</summary>
    public static int PassLevel = 10;
    /// <summary>广告通过次数</summary>
    public static int[] PassCountMax = { 4, 2 };
    /// <summary>广告通过次数</summary>
    public static int PassLevelCount = 0;
    #endregion

    #region 属性
    public static int FireSpeedLevel = 0;
    public static int FirePowerLevel = 0;
    public static int HeartLevel = 0;
    public static int OfflinePowerLevel = 0;
    #endregion

    #region 动画效果名
    public const string PLAYER_RUN = "Run";
    public const string PLAYER_STAND = "Stand";
    public const string PLAYER_DIE = "Die";
    #endregion

    #region 初始化信息
    /// <summary>
    /// 初始化PlayerPrefs信息
    /// </summary>
    public static void InitPlayerPrefs()
    {
        // Music is stored inverted: the key holds NO (0) while music is on. A fresh install has no
        // key, so the default NO applies and music starts enabled. SetIsMusice writes with the
        // same inversion, so the two must change together.
        IsMusice = (PlayerPrefs.GetInt("IsMusice", NO) == NO);
        // Each read passes the field's current value as the default. On a fresh install the field
        // therefore keeps its initializer, for example CurHeart stays 1 and FirstBuyHeartLevel
        // stays -1.
        CurLevel = PlayerPrefs.GetInt("CurLevel", CurLevel);
        CurCoin = PlayerPrefs.GetInt("CurCoin", CurCoin);
        TopScore = PlayerPrefs.GetInt("TopScore", TopScore);
        FireSpeedLevel = PlayerPrefs.GetInt("FireSpeedLevel", FireSpeedLevel);
        FirePowerLevel = PlayerPrefs.GetInt("FirePowerLevel", FirePowerLevel);
        HeartLevel = PlayerPrefs.GetInt("HeartLevel", HeartLevel);
        OfflinePowerLevel = PlayerPrefs.GetInt("OfflinePowerLevel", OfflinePowerLevel);
        // FirstBuyHeartLevel is kept under the key "FirstAddLevel", the same key SetFirstAddLevel
        // writes.
        FirstBuyHeartLevel = PlayerPrefs.GetInt("FirstAddLevel", FirstBuyHeartLevel);
        CurHeart = PlayerPrefs.GetInt("CurHeart", CurHeart);
        PlayerType = PlayerPrefs.GetInt("PlayerType", PlayerType);
        FailCount = PlayerPrefs.GetInt("FailCount", FailCount);
        UpGradeFireSpeedCount = PlayerPrefs.GetInt("UpGradeFireSpeedCount", UpGradeFireSpeedCount);
        UpGradeFirePowerCount = PlayerPrefs.GetInt("UpGradeFirePowerCount", UpGradeFirePowerCount);
        UpGradeOfflineCount = PlayerPrefs.GetInt("UpGradeOfflineCount", UpGradeOfflineCount);
        AdFailCount = PlayerPrefs.GetInt("AdFailCount", AdFailCount);
        PassLevelCount = PlayerPrefs.GetInt("PassLevelCount", PassLevelCount);
        GradeState = PlayerPrefs.GetInt("GradeState", GradeState);
        FirstDie = PlayerPrefs.GetInt("FirstDie", FirstDie);
    }

    /// <summary>
    /// 第一次复活无动作
    /// </summary>
    public static bool IsFirstDie()
    {
        // Returns true once per saved profile. The first call flips FirstDie to YES and saves it,
        // so later calls, including those after a restart, return false.
        if (FirstDie == NO)
        {
            FirstDie = YES;
            PlayerPrefs.SetInt("FirstDie", FirstDie);
            return true;
        }

        return false;
    }

    public static bool IsTutorial()
    {
        // Checks and marks in one step. Only the first call returns true, and it records the
        // player as seen at the same time, so the caller must act on that single true result.
        if (PlayerType == NO)
        {
            PlayerType = YES;
            PlayerPrefs.SetInt("PlayerType", PlayerType);
            return true;
        }

        return false;
    }

    public static void SetTutorial()
    {
        // Marks the tutorial as seen without reporting whether it was pending. The guard skips the
        // PlayerPrefs write once PlayerType is already YES.
        if (PlayerType == NO)
        {
            PlayerType = YES;
            PlayerPrefs.SetInt("PlayerType", PlayerType);
        }
    }

    /// <summary>
    /// 玩家失败
    /// </summary>
    public static void AddFailCount(int value)
    {
        FailCount += value;
        // Goes through SetFailCount so the in-memory count and the saved count stay the same. The
        // Add methods of the ad section follow the same pattern.
        SetFailCount(FailCount);
    }

    public static void SetFailCount(int value)
    {
        FailCount = value;
        PlayerPrefs.SetInt("FailCount", FailCount);
    }

    public static void AddCurLevel(int value)
    {
        // The step is applied only while CurLevel is below the last LevelJson index. With 30
        // levels, CurLevel 29 stays 29. The level is saved even when it did not change.
        if (CurLevel < Singleton<GameJson>.Instance.LevelJson.Length - 1)
        {
            CurLevel += value;
        }

        PlayerPrefs.SetInt("CurLevel", CurLevel);
    }

    public static void SetFirstAddLevel(int value)
    {
        FirstBuyHeartLevel = value;
        PlayerPrefs.SetInt("FirstAddLevel", value);
    }

    public static void SetIsMusice(bool isMusice)
    {
        IsMusice = isMusice;
        PlayerPrefs.SetInt("IsMusice", (isMusice ? NO : YES));// save的值和实际显示的内容相反
    }

    /// <summary>
    /// 发射球的数量
    /// </summary>
    public static void SetNeedHitCount(int divideCount)
    {
        // Adds 2^(divideCount-1) to the running total. For divideCount 3 it adds 4. For
        // divideCount 0, Pow gives 0.5, which the cast truncates to 0.
        NeedHitCount += (int)Mathf.Pow(2, divideCount - 1);
    }

    /// <summary>
    /// 获取最高分
    /// </summary>
    /// <returns></returns>
    public static int GetTopScore()
    {
        // Raises and saves the record only when the current score beats it, and returns the record
        // either way. Calling it therefore also commits a new best score.
        if (CurScore > TopScore)
        {
            TopScore = CurScore;
            PlayerPrefs.SetInt("TopScore", TopScore);
        }

        return TopScore;
    }

    /// <summary>
    /// 操作分数
    /// </summary>
    public static void SetCurScore(int change)
    {
        // The score is not saved. It lives only for the round, and only the best score reaches
        // PlayerPrefs, through GetTopScore.
        CurScore += change;
        ApplicationFacade.Instance.SendNotification(Mediators.SET_SCORE);
    }

    /// <summary>
    /// 操作金币数量
    /// </summary>
    /// <param name="change"></param>
    public static void AddCurCoin(int change)
    {
        // Coins are saved on every change and listeners are told to refresh through the SET_COIN
        // notification.
        CurCoin += change;
        PlayerPrefs.SetInt("CurCoin", CurCoin);
        ApplicationFacade.Instance.SendNotification(Mediators.SET_COIN);
    }

    public static void SetCurCoin(int value)
    {
        CurCoin = value;
        PlayerPrefs.SetInt("CurCoin", CurCoin);
        ApplicationFacade.Instance.SendNotification(Mediators.SET_COIN);
    }

    /// <summary>
    /// 操作临时金币
    /// </summary>
    /// <param name="change"></param>
    public static void SetTempCoin(int change)
    {
        // Adds to the temporary coin count rather than replacing it, and does not save it.
        TempCoin += change;
        ApplicationFacade.Instance.SendNotification(Mediators.SET_TEMPCOIN);
    }

    public static void SetCurHeartCount(int value)
    {
        // Replaces the heart count, saves it and notifies listeners through SET_HEART.
        CurHeart = value;
        PlayerPrefs.SetInt("CurHeart", CurHeart);
        ApplicationFacade.Instance.SendNotification(Mediators.SET_HEART);
    }

    /// <summary>
    /// 设置射速等级
    /// </summary>
    /// <param name="change"></param>
    public static void SetFireSpeed(int change)
    {
        // The level is raised without an upper bound here. GetFireSpeedData clamps it when read.
        FireSpeedLevel += change;
        PlayerPrefs.SetInt("FireSpeedLevel", FireSpeedLevel);
    }

    public static void SetFirePower(int change)
    {
        FirePowerLevel += change;
        PlayerPrefs.SetInt("FirePowerLevel", FirePowerLevel);
    }

    public static void SetHeart(int change)
    {
        HeartLevel = CurLevel;
        PlayerPrefs.SetInt("HeartLevel", HeartLevel);
    }

    public static void SetOfflinePower(int change)
    {
        OfflinePowerLevel += change;
        PlayerPrefs.SetInt("OfflinePowerLevel", OfflinePowerLevel);
    }

    public static FireSpeedStruct GetFireSpeedData()
    {
        // Clamps to the last table entry. With 10 entries, FireSpeedLevel 12 becomes 9, and the
        // field itself is overwritten, though it is saved only on the next SetFireSpeed call. With
        // an empty table the index becomes -1 and the array access throws.
        if (FireSpeedLevel >= Singleton<GameJson>.Instance.FireSpeedJson.Length)
        {
            FireSpeedLevel = Singleton<GameJson>.Instance.FireSpeedJson.Length - 1;
        }

        return Singleton<GameJson>.Instance.FireSpeedJson[FireSpeedLevel];
    }

    public static FireSpeedStruct GetNextFireSpeedData()
    {
        // Works on a local copy, so the field is left unchanged. At the top level the clamp makes
        // this return the same entry as GetFireSpeedData.
        int level = FireSpeedLevel + 1;
        if (level >= Singleton<GameJson>.Instance.FireSpeedJson.Length)
        {
            level = Singleton<GameJson>.Instance.FireSpeedJson.Length - 1;
        }

        return Singleton<GameJson>.Instance.FireSpeedJson[level];
    }

    public static FirePowerStruct GetFirePowerData()
    {
        // Same clamp-and-overwrite as GetFireSpeedData, applied to the fire power table.
        if (FirePowerLevel >= Singleton<GameJson>.Instance.FirePowerJson.Length)
        {
            FirePowerLevel = Singleton<GameJson>.Instance.FirePowerJson.Length - 1;
        }

        return Singleton<GameJson>.Instance.FirePowerJson[FirePowerLevel];
    }

    public static FirePowerStruct GetNextFirePowerData()
    {
        // Same as GetNextFireSpeedData: at the top level this returns the current entry again.
        int level = FirePowerLevel + 1;
        if (level >= Singleton<GameJson>.Instance.FirePowerJson.Length)
        {
            level = Singleton<GameJson>.Instance.FirePowerJson.Length - 1;
        }

        return Singleton<GameJson>.Instance.FirePowerJson[level];
    }

    public static HeartStruct GetHeartData()
    {
        // Same clamp-and-overwrite, applied to the heart table.
        if (HeartLevel >= Singleton<GameJson>.Instance.HeartJson.Length)
        {
            HeartLevel = Singleton<GameJson>.Instance.HeartJson.Length - 1;
        }

        return Singleton<GameJson>.Instance.HeartJson[HeartLevel];
    }

    public static HeartStruct GetNextHeartData()
    {
        // Same next-level lookup, clamped to the last heart entry.
        int level = HeartLevel + 1;
        if (level >= Singleton<GameJson>.Instance.HeartJson.Length)
        {
            level = Singleton<GameJson>.Instance.HeartJson.Length - 1;
        }

        return Singleton<GameJson>.Instance.HeartJson[level];
    }

    public static OfflinePowerStruct GetOfflinePowerData()
    {
        // Same clamp-and-overwrite, applied to the offline power table.
        if (OfflinePowerLevel >= Singleton<GameJson>.Instance.OfflinePowerJson.Length)
        {
            OfflinePowerLevel = Singleton<GameJson>.Instance.OfflinePowerJson.Length - 1;
        }

        return Singleton<GameJson>.Instance.OfflinePowerJson[OfflinePowerLevel];
    }

    public static OfflinePowerStruct GetNextOfflinePowerData()
    {
        // Same next-level lookup, clamped to the last offline power entry.
        int level = OfflinePowerLevel + 1;
        if (level >= Singleton<GameJson>.Instance.OfflinePowerJson.Length)
        {
            level = Singleton<GameJson>.Instance.OfflinePowerJson.Length - 1;
        }

        return Singleton<GameJson>.Instance.OfflinePowerJson[level];
    }
    #endregion

    #region 广告版本
    /// <summary>
    /// 枪升级次数
    /// </summary>
    /// <param name="value"></param>
    public static void AddUpGradeFireSpeedCount(int value)
    {
        UpGradeFireSpeedCount += value;
        // The Add/Set pairs below all update the field first and then save it under a key of the
        // same name, which InitPlayerPrefs reads back.
        SetUpGradeFireSpeedCount(UpGradeFireSpeedCount);
    }

    public static void SetUpGradeFireSpeedCount(int value)
    {
        UpGradeFireSpeedCount = value;
        PlayerPrefs.SetInt("UpGradeFireSpeedCount", UpGradeFireSpeedCount);
    }

    /// <summary>
    /// 子弹升级次数
    /// </summary>
    /// <param name="value"></param>
    public static void AddUpGradeFirePowerCount(int value)
    {
        UpGradeFirePowerCount += value;
        SetUpGradeFirePowerCount(UpGradeFirePowerCount);
    }

    public static void SetUpGradeFirePowerCount(int value)
    {
        UpGradeFirePowerCount = value;
        PlayerPrefs.SetInt("UpGradeFirePowerCount", UpGradeFirePowerCount);
    }

    /// <summary>
    /// 离线升级次数
    /// </summary>
    /// <param name="value"></param>
    public static void AddUpGradeOfflineCount(int value)
    {
        UpGradeOfflineCount += value;
        SetUpGradeOfflineCount(UpGradeOfflineCount);
    }

    public static void SetUpGradeOfflineCount(int value)
    {
        UpGradeOfflineCount = value;
        PlayerPrefs.SetInt("UpGradeOfflineCount", UpGradeOfflineCount);
    }

    /// <summary>
    /// 通过关卡次数
    /// </summary>
    /// <param name="value"></param>
    public static void AddPassLevelCount(int value)
    {
        PassLevelCount += value;
        SetPassLevelCount(PassLevelCount);
    }

    public static void SetPassLevelCount(int value)
    {
        PassLevelCount = value;
        PlayerPrefs.SetInt("PassLevelCount", PassLevelCount);
    }

    /// <summary>
    /// 广告失败次数
    /// </summary>
    public static void AddAdFailCount(int value)
    {
        AdFailCount += value;
        SetAdFailCount(AdFailCount);
    }

    public static void SetAdFailCount(int value)
    {
        AdFailCount = value;
        PlayerPrefs.SetInt("AdFailCount", AdFailCount);
    }

    /// <summary>
    /// 死亡几次是升级武器的节点
    /// </summary>
    public static int getWeaponHFailCount()
    {
        // Picks the threshold by level band: 0 gives 2, 1 gives 3, 2-9 give 5, 10-19 give 7, 20-29
        // give 9. Anything else, including 30 and above or a negative level, reaches the final
        // branch and gives 12. CurLevel 15 therefore gives 7.
        if (CurLevel == 0)
        {
            return 2;
        }
        else if (CurLevel == 1)
        {
            return 3;
        }
        else if (CurLevel >= 2 && CurLevel < 10)
        {
            return 5;
        }
        else if (CurLevel >= 10 && CurLevel < 20)
        {
            return 7;
        }
        else if (CurLevel >= 20 && CurLevel < 30)
        {
            return 9;
        }
        else
        {
            return 12;
        }
    }

    /// <summary>
    /// 现在是否显示广告界面 (是否满足显示广告条件)
    /// </summary>
    public static bool CanShowADSScreen()
    {
        // Both sides are in milliseconds. ADSTimestamp starts at 0 and is not saved, so the first
        // call after each launch always passes.
        long interval = GetTimestamp() - ADSTimestamp;
        long timeCD = 90 * 1000;

        // 短时间插屏控制
        if (CurLevel < 10)
        {
            // Early levels wait longer between ads: 150 000 ms instead of 90 000 ms.
            timeCD = 150 * 1000;
        }

        // 如果过于频繁不显示，其他情况显示
        if (interval < timeCD)
        {
            // Too soon since the last ad, so the timestamp is left unchanged and the wait keeps
            // running.
            return false;
        }
        else
        {
            // 操作插屏广告显示CD
            UpdateADSTimestamp();
            // A true result has already reset the timestamp, so the check itself starts the next
            // cooldown. A caller that asks and then does not show the ad still starts the wait.
            return true;
        }
    }
    #endregion

    #region 时间戳相关
    // 插屏广告显示CD时间戳
    public static long ADSTimestamp = 0;

    /// <summary>
    /// 操作插屏广告显示时间
    /// </summary>
    public static void UpdateADSTimestamp()
    {
        // Besides being called from CanShowADSScreen, this is public, so other code can restart
        // the cooldown directly.
        ADSTimestamp = GetTimestamp();
    }

    /// <summary>
    /// 获取时间戳
    /// </summary>
    public static long GetTimestamp()
    {
        // DateTime ticks are 100 ns units. After a fixed offset is subtracted, dividing by 10000
        // gives milliseconds, the unit the cooldowns in CanShowADSScreen use.
        return ((System.DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000);
    }
    #endregion
}
