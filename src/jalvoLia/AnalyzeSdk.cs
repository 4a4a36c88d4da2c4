/*
 * Serves as the game-wide entry point for Umeng statistics, held as a singleton. IsTestUm and
 * IsDebugUm must be set before Init. Init builds the UmSdk and sets '@' as the attribute separator
 * only when IsTestUm is false, and every forwarding method does its work only under that same
 * condition. If IsTestUm is false but Init has not run, or IsTestUm was switched to false after
 * Init, _UmSdk is null and any forwarding call throws.
 */
using UnityEngine;

namespace jalvoLia
{
    public class AnalyzeSdk : Singleton<AnalyzeSdk>
    {
        /// <summary>
        /// 友盟：是否测试
        /// </summary>
        public bool IsTestUm;

        /// <summary>
        /// 友盟：是否打印测试
        /// </summary>
        public bool IsDebugUm;

        private UmSdk _UmSdk;

        /// <summary>
        /// Stays '\0' until Init runs in non-test mode; the attribute methods pass it to UmSdk to
        /// split each "key@value" entry.
        /// </summary>
        private char _SplitChar;

        /// <summary>
        /// Private so that only the Singleton base, which creates instances through Activator with
        /// non-public access, builds it.
        /// </summary>
        private AnalyzeSdk()
        {

        }

        public void Init()
        {
            if (IsTestUm == false)
            {
                _UmSdk = new UmSdk(IsDebugUm);
                _SplitChar = '@';
            }
        }

        /// <summary>
        /// Changes only the field; an existing UmSdk keeps its log setting, so this takes effect
        /// only on a later Init.
        /// </summary>
        public void SetUmDebug(bool isDebug)
        {
            IsDebugUm = isDebug;
        }

        public void OnEvent(string eventID)
        {
            if (IsTestUm == false)
            {
                _UmSdk.OnEvent(eventID);
            }
        }


        /// <summary>
        /// 事件统计，对点击进入游戏１，我的进入游戏２，充值１，充值２．．．等等
        /// </summary>
        /// <param name="eventID">事件ID</param>
        /// <param name="label">该事件具体标签名称</param>
        public void OnEventByLabel(string eventID, string label)
        {
            if (IsTestUm == false)
            {
                _UmSdk.OnEvent(eventID, label);
            }
        }


        /// <summary>
        /// 自定义事件,数量统计.
        /// </summary>
        /// <param name="eventID">事件ID</param>
        /// <param name="args">标签及数值之间用splitChar字符级联eg"key@value"</param>
        public void OnEventByArgs(string eventID, params string[] args)
        {
            if (IsTestUm == false)
            {
                _UmSdk.OnEvent(eventID, args, _SplitChar);
            }
        }


        /// <summary>
        /// 自定义事件,数值统计.
        /// </summary>
        /// <param name="eventID">事件ID</param>
        /// <param name="args">标签及数值之间用splitChar字符级联eg"key@value"</param>
        /// <param name="value">计算结果为正整数,-2,147,483,647至+2,147,483,647之间</param>
        public void OnEventValue(string eventID, string[] args, int value)
        {
            if (IsTestUm == false)
            {
                _UmSdk.OnEventValue(eventID, args, _SplitChar, value);
            }
        }

        /// <summary>
        /// 进入关卡
        /// </summary>
        /// <param name="levelID"></param>
        public void StartLevel(string levelID)
        {
            if (IsTestUm == false)
            {
                _UmSdk.StartLevel(levelID);
            }
        }

        /// <summary>
        /// 完成关卡
        /// </summary>
        /// <param name="levelID"></param>
        public void FinishLevel(string levelID)
        {
            if (IsTestUm == false)
            {
                _UmSdk.FinishLevel(levelID);
            }
        }

        /// <summary>
        /// 失败关卡
        /// </summary>
        /// <param name="levelID"></param>
        public void FailLevel(string levelID)
        {
            if (IsTestUm == false)
            {
                _UmSdk.FailLevel(levelID);
            }
        }

        public string GetABTestKey(string key)
        {
            // In test mode the A/B value is fixed at "1", the same value SdkUtils returns in the
            // editor.
            if (IsTestUm == false)
            {
                return SdkUtils.Instance.GetABTestKey(key);
            }
            else
            {
                return "1";
            }
        }
    }
}
