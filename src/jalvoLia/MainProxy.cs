/*
 * Applies stat upgrades for fire speed, fire power, heart and offline power. Both methods map the
 * Property to a setter delegate, analytics keys and, except for Heart, a counter delegate. They
 * then log analytics events, call the setter with 1, report to UrlController and spawn the upgrade
 * effect near the button. UpGradeByFree does this with no coin check or charge and sends "1" as
 * the sixth report argument. Upgrade charges the listed cost from CurCoin and sends "0", or only
 * shows a not-enough-coin bubble when the balance is short.
 */
using PureMVC.Patterns;
using System;
using UnityEngine;

namespace jalvoLia
{
    public class MainProxy : Proxy
    {
        /// <summary>
        /// One effect instance, created with the proxy and reused for every upgrade, free or paid.
        /// </summary>
        private UpGradeEffect _upGradeEff;
        public MainProxy(string NAME) : base(NAME)
        {
            _upGradeEff = new UpGradeEffect();
        }

        /// <summary>
        /// The argument must be a boxed Property; the cast throws for any other type.
        /// </summary>
        public void UpGradeByFree(object type)
        {
            Property property = (Property)type;
            Action<int> action = null;
            string typeName = string.Empty;
            string lvId = string.Empty;
            string failedTimes = string.Empty;
            string cost = string.Empty;
            string curGold = string.Empty;
            string freeName = string.Empty;
            Action<int> upGradeCount = null;
            switch (property)
            {
                case Property.FireSpeed:
                    action = GameGlobalData.SetFireSpeed;
                    typeName = UmConfig.GROWNUP_FIRESPEED;
                    lvId = UmConfig.GROWNUP_FIRESPEED_LEVEL;
                    failedTimes = UmConfig.GROWNUP_FIRESPEED_FAILTIMES;
                    cost = UmConfig.GROWNUP_FIRESPEED_COST;
                    curGold = UmConfig.GROWNUP_FIRESPEED_GOLD;
                    freeName = UmConfig.ADSVIDEOREWARD_FIRESPEED;
                    upGradeCount = GameGlobalData.SetUpGradeFireSpeedCount;
                    break;
                case Property.FirePower:
                    action = GameGlobalData.SetFirePower;
                    typeName = UmConfig.GROWNUP_FIREPOWER;
                    lvId = UmConfig.GROWNUP_FIERPOWER_LEVEL;
                    failedTimes = UmConfig.GROWNUP_FIERPOWER_FAILTIMES;
                    cost = UmConfig.GROWNUP_FIERPOWER_COST;
                    curGold = UmConfig.GROWNUP_FIERPOWER_GOLD;
                    freeName = UmConfig.ADSVIDEOREWARD_FIREPOWER;
                    upGradeCount = GameGlobalData.SetUpGradeFirePowerCount;
                    break;
                case Property.Heart:
                    action = GameGlobalData.SetHeart;
                    // Heart gets a multicast delegate: invoking it with 1 first calls SetHeart(1),
                    // then SetCurHeartCount(CurHeart + 1), so the current heart count rises along
                    // with the stat.
                    action += value => { GameGlobalData.SetCurHeartCount(GameGlobalData.CurHeart + value); };
                    typeName = UmConfig.GROWNUP_HEART;
                    lvId = UmConfig.GROWNUP_HEART_LEVEL;
                    failedTimes = UmConfig.GROWNUP_HEART_FAILTIMES;
                    cost = UmConfig.GROWNUP_HEART_COST;
                    curGold = UmConfig.GROWNUP_HEART_GOLD;
                    freeName = UmConfig.ADSVIDEOREWARD_HEART;
                    // Heart sets no counter delegate, so upGradeCount stays null here and its call
                    // below is guarded.
                    break;
                case Property.Offline:
                    action = GameGlobalData.SetOfflinePower;
                    typeName = UmConfig.GROWNUP_OFFLINE;
                    lvId = UmConfig.GROWNUP_OFFLINE_LEVEL;
                    failedTimes = UmConfig.GROWNUP_OFFLINE_FAILTIMES;
                    cost = UmConfig.GROWNUP_OFFLINE_COST;
                    curGold = UmConfig.GROWNUP_OFFLINE_GOLD;
                    freeName = UmConfig.ADSVIDEOREWARD_OFFLINE;
                    upGradeCount = GameGlobalData.SetUpGradeOfflineCount;
                    break;
                default:
                    break;
            }
            System.Collections.Generic.List<string> grownupParam = UmConfig.SetCommonParam();
            grownupParam.Add(typeName);
            // The cost template is formatted with 0 because nothing is charged on this path.
            grownupParam.Add(string.Format(cost, 0));
            Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.GROWNUP, grownupParam.ToArray());
            System.Collections.Generic.List<string> rewardParam = UmConfig.SetCommonParam();
            rewardParam.Add(freeName);
            Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.ADSVIDEOREWARD, rewardParam.ToArray());

            if (upGradeCount != null)
            {
                // For the three counted properties the counter is set to 0 here, whereas the paid
                // path adds 1 to it.
                upGradeCount.Invoke(0);
            }
            action.Invoke(1);
            // The reports read global state after the setter ran, so they carry the new levels;
            // the sixth argument "1" marks the free path, where Upgrade sends "0".
            UrlController.Instance.Upgrade(
                    GameGlobalData.FailCount.ToString(),
                    GameGlobalData.CurLevel.ToString(),
                    GameGlobalData.CurCoin.ToString(),
                    GameGlobalData.FireSpeedLevel.ToString(),
                    GameGlobalData.FirePowerLevel.ToString(),
                    1.ToString(),
                    property.ToString(),
                    Singleton<PlayerManager>.Instance.GetOutputFire().ToString()
              );
            // A second report logs the watched video with the level-up video type and the same
            // state values.
            UrlController.Instance.ShowVedio(
                GameGlobalData.FailCount.ToString(),
                    GameGlobalData.CurLevel.ToString(),
                    GameGlobalData.CurCoin.ToString(),
                    GameGlobalData.FireSpeedLevel.ToString(),
                    GameGlobalData.FirePowerLevel.ToString(),
                    1.ToString(),
                    DataAnalysisConfig.VEDIO_TYPE_LevelUp,
                    Singleton<PlayerManager>.Instance.GetOutputFire().ToString()
                );
            // Subtracting (0.2, -0.5) places the effect 0.2 left of and 0.5 above the stored
            // button position.
            _upGradeEff.Spawn(GameGlobalData.UpdateGradeBtnPos - new Vector2(0.2f, -0.5f), false);
        }
        public void Upgrade(object type)
        {
            int coin = 0;
            Action<int> action = null;
            Action<int> upGradeCount = null;
            string typeName = string.Empty;
            string lvId = string.Empty;
            string failedTimes = string.Empty;
            string cost = string.Empty;
            string curGold = string.Empty;
            bool isHeart = false;
            switch ((Property)type)
            {
                case Property.FireSpeed:
                    // Each paid case takes its price from the Cost field of the struct its getter
                    // returns.
                    FireSpeedStruct fireSpeedStruct = GameGlobalData.GetNextFireSpeedData();
                    action = GameGlobalData.SetFireSpeed;
                    coin = fireSpeedStruct.Cost;

                    typeName = UmConfig.GROWNUP_FIRESPEED;
                    lvId = UmConfig.GROWNUP_FIRESPEED_LEVEL;
                    failedTimes = UmConfig.GROWNUP_FIRESPEED_FAILTIMES;
                    cost = UmConfig.GROWNUP_FIRESPEED_COST;
                    curGold = UmConfig.GROWNUP_FIRESPEED_GOLD;
                    upGradeCount = GameGlobalData.AddUpGradeFireSpeedCount;
                    break;
                case Property.FirePower:
                    FirePowerStruct firePowerStruct = GameGlobalData.GetNextFirePowerData();
                    action = GameGlobalData.SetFirePower;
                    coin = firePowerStruct.Cost;

                    typeName = UmConfig.GROWNUP_FIREPOWER;
                    lvId = UmConfig.GROWNUP_FIERPOWER_LEVEL;
                    failedTimes = UmConfig.GROWNUP_FIERPOWER_FAILTIMES;
                    cost = UmConfig.GROWNUP_FIERPOWER_COST;
                    curGold = UmConfig.GROWNUP_FIERPOWER_GOLD;
                    upGradeCount = GameGlobalData.AddUpGradeFirePowerCount;
                    break;
                case Property.Heart:
                    action = GameGlobalData.SetHeart;
                    action += value => { GameGlobalData.SetCurHeartCount(GameGlobalData.CurHeart + value); };
                    coin = GameGlobalData.GetNextHeartData().Cost;
                    isHeart = true;

                    typeName = UmConfig.GROWNUP_HEART;
                    lvId = UmConfig.GROWNUP_HEART_LEVEL;
                    failedTimes = UmConfig.GROWNUP_HEART_FAILTIMES;
                    cost = UmConfig.GROWNUP_HEART_COST;
                    curGold = UmConfig.GROWNUP_HEART_GOLD;
                    break;
                case Property.Offline:
                    OfflinePowerStruct offlinePowerStruct = GameGlobalData.GetNextOfflinePowerData();
                    action = GameGlobalData.SetOfflinePower;
                    coin = offlinePowerStruct.Cost;

                    typeName = UmConfig.GROWNUP_OFFLINE;
                    lvId = UmConfig.GROWNUP_OFFLINE_LEVEL;
                    failedTimes = UmConfig.GROWNUP_OFFLINE_FAILTIMES;
                    cost = UmConfig.GROWNUP_OFFLINE_COST;
                    curGold = UmConfig.GROWNUP_OFFLINE_GOLD;
                    upGradeCount = GameGlobalData.AddUpGradeOfflineCount;
                    break;
                default:
                    break;
            }

            // The balance must cover the cost, equality included: with 300 coins and a cost of 300
            // the upgrade goes through and leaves 0; with 299 the tip bubble shows instead.
            if (GameGlobalData.CurCoin >= coin)
            {
                System.Collections.Generic.List<string> grownupParam = UmConfig.SetCommonParam();
                grownupParam.Add(typeName);
                // Unlike the free path, the real cost is formatted into the analytics value.
                grownupParam.Add(string.Format(cost, coin));
                Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.GROWNUP, grownupParam.ToArray());
                // Adds 1 to the property's upgrade counter; Heart has none.
                if (upGradeCount != null) { upGradeCount(1); }//升级计算
                // For Heart only, the current level is stored via SetFirstAddLevel before the
                // coins are taken.
                if (isHeart) { GameGlobalData.SetFirstAddLevel(GameGlobalData.CurLevel); }//此处记录一个值
                // Coins are deducted before the setter and the report, so the reported CurCoin is
                // the balance after payment.
                GameGlobalData.AddCurCoin(-coin);
                action(1);
                _upGradeEff.Spawn(GameGlobalData.UpdateGradeBtnPos - new Vector2(0.2f, -0.5f), false);
                // Only the paid path plays the level-up sound.
                Singleton<AudioManager>.Instance.PlaySound(ResPath.SOUND_LEVELGRADE, true);
                UrlController.Instance.Upgrade(
                    GameGlobalData.FailCount.ToString(),
                    GameGlobalData.CurLevel.ToString(),
                    GameGlobalData.CurCoin.ToString(),
                    GameGlobalData.FireSpeedLevel.ToString(),
                    GameGlobalData.FirePowerLevel.ToString(),
                    0.ToString(),
                    ((Property)type).ToString(),
                    Singleton<PlayerManager>.Instance.GetOutputFire().ToString()
              );
            }
            else
            {
                // A short balance changes no state; it only shows a tip bubble at (0, -6).
                Singleton<BubbleManager>.Instance.Bubbling(
                    BubbleManager.Type.Tip,
                    LanguageConfig.TIP_COIN_NOTENOUGH,
                    new Vector2(0f, -6f)
                );
            }
        }

    }
}
