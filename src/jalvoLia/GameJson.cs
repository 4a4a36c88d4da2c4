/*
 * Loads the game's configuration tables from JSON text assets under Resources/GameJson and keeps
 * them as arrays on a singleton, which GameGlobalData indexes for levels and upgrade data. Init
 * fills every table except BarrierCombineJson. InitABTest fills that one separately, choosing the
 * BarrierCombine variant by the key the analytics SDK returns. Both go through GetJson, which
 * loads an asset by name and deserializes it with LitJson's JsonMapper.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

namespace jalvoLia
{
    /// <summary>
    /// 管理配置表的类
    /// </summary>
    public class GameJson : Singleton<GameJson>
    {
        /// <summary>
        /// Each constant is an asset name under Resources/GameJson, passed to GetJson.
        /// </summary>
        public const string JSON_BARRIERS = "BarrierConfig";
        public const string JSON_LEVEL = "Level";
        public const string JSON_FIRESPEED = "FireSpeed";
        public const string JSON_FIREPOWER = "FirePower";
        public const string JSON_HEART = "Heart";
        public const string JSON_OFFLINEPOWER = "OfflinePower";
        public const string JSON_COIN = "Coin";
        public const string JSON_REWARD = "RewardCombine";
        // 降落伞箱子掉落
        public const string JSON_PARACHUTEBOX = "ParachuteBox";

        public const string JSON_BARRIER_COMBINE = "BarrierCombine";
        /// <summary>
        /// Maps the A/B test key from the SDK to the asset to load. Key "2" selects
        /// BarrierCombine2.
        /// </summary>
        public readonly Dictionary<string, string> JSON_BARRIER_COMBINES = new Dictionary<string, string>
        {
            { "1", JSON_BARRIER_COMBINE },
            { "2", "BarrierCombine2" }
        };

        /// <summary>
        /// 障碍物属性，水果种类/价值/生命/障碍物横竖方向
        /// </summary>
        public BarrierConfigStruct[] BarrierJson;
        /// <summary>
        /// 障碍物组合，组合形状及组合价值
        /// </summary>
        public BarrierCombineStruct[] BarrierCombineJson;
        /// <summary>
        /// 关卡信息
        /// </summary>
        public LevelStruct[] LevelJson;
        /// <summary>
        /// 火枪等级
        /// </summary>
        public FireSpeedStruct[] FireSpeedJson;
        /// <summary>
        /// 子弹等级
        /// </summary>
        public FirePowerStruct[] FirePowerJson;
        /// <summary>
        /// 体力等级
        /// </summary>
        public HeartStruct[] HeartJson;
        /// <summary>
        /// 离线攻击力
        /// </summary>
        public OfflinePowerStruct[] OfflinePowerJson;
        /// <summary>
        /// 金币商店
        /// </summary>
        public CoinStruct[] CoinJson;
        /// <summary>
        /// Boss奖励加成
        /// </summary>
        public RewardCombineStruct[] RewardCombineJson;

        /// <summary>
        /// 降落伞箱子掉落
        /// </summary>
        public ParachuteBoxStruct[] ParachuteBoxJson;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Must run before GameGlobalData reads LevelJson or the upgrade tables, because those
            // reads index these arrays directly.
            BarrierJson = GetJson<BarrierConfigStruct[]>(JSON_BARRIERS);
            LevelJson = GetJson<LevelStruct[]>(JSON_LEVEL);
            FireSpeedJson = GetJson<FireSpeedStruct[]>(JSON_FIRESPEED);
            FirePowerJson = GetJson<FirePowerStruct[]>(JSON_FIREPOWER);
            HeartJson = GetJson<HeartStruct[]>(JSON_HEART);
            OfflinePowerJson = GetJson<OfflinePowerStruct[]>(JSON_OFFLINEPOWER);
            CoinJson = GetJson<CoinStruct[]>(JSON_COIN);
            ParachuteBoxJson = GetJson<ParachuteBoxStruct[]>(JSON_PARACHUTEBOX);
            RewardCombineJson = GetJson<RewardCombineStruct[]>(JSON_REWARD);
        }

        /// <summary>
        /// 初始化ABTest
        /// </summary>
        public void InitABTest()
        {
            // The table's own name is passed to the SDK as the test name. Any key missing from the
            // map falls back to the default BarrierCombine asset.
            string key = Singleton<AnalyzeSdk>.Instance.GetABTestKey(JSON_BARRIER_COMBINE);
            if (JSON_BARRIER_COMBINES.ContainsKey(key))
            {
                key = JSON_BARRIER_COMBINES[key];
            }
            else
            {
                key = JSON_BARRIER_COMBINE;
            }

            BarrierCombineJson = GetJson<BarrierCombineStruct[]>(key);
        }

        private T GetJson<T>(string key)
        {
            // Resources.Load returns null when the asset is absent, so a missing file throws here
            // on .text instead of giving an empty table.
            string readStr = Resources.Load<TextAsset>(string.Format("GameJson/{0}", key)).text;
            return JsonMapper.ToObject<T>(readStr);
        }
    }
}
