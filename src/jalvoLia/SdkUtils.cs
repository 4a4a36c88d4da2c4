using UnityEngine;
using System.Runtime.InteropServices;

namespace jalvoLia
{
    public class SdkUtils : Singleton<SdkUtils>
    {

        [DllImport("__Internal",EntryPoint = "GetAdTestIOS")]
        public extern static bool GetAdTestIOS();

        [DllImport("__Internal", EntryPoint = "GetUmTestIOS")]
        public extern static bool GetUmTestIOS();

        [DllImport("__Internal", EntryPoint = "GetUmDebugIOS")]
        public extern static bool GetUmDebugIOS();

        /// <summary>
        /// 获取广告:是否测试
        /// </summary>
        /// <returns></returns>
        public bool GetAdTest()
        {
#if UNITY_EDITOR
            return true;
#elif UNITY_ANDROID
            return GetAdTestAndroid();
#elif UNITY_IOS
            return GetAdTestIOS();
#else
            return false;
#endif

        }

        /// <summary>
        /// 获取广告:是否调试
        /// </summary>
        /// <returns></returns>
        public bool GetAdDebug()
        {
#if UNITY_EDITOR
            return true;
#elif UNITY_ANDROID
            return GetIsAdDebug();
#elif UNITY_IOS
            return true;
#else
            return false;
#endif

        }

        /// <summary>
        /// 获取友盟:是否测试
        /// </summary>
        /// <returns></returns>
        public bool GetUmTest()
        {
#if UNITY_EDITOR
            return true;
#elif UNITY_ANDROID
            return GetUmTestAndroid();
#elif UNITY_IOS
            return GetUmTestIOS();
#else
            return false;
#endif

        }

        /// <summary>
        /// 获取友盟:是否调试
        /// </summary>
        /// <returns></returns>
        public bool GetUmDebug()
        {
#if UNITY_EDITOR
            return true;
#elif UNITY_ANDROID
            return GetUmDebugAndroid();
#elif UNITY_IOS
            return GetUmDebugIOS();
#else
            return false;
#endif

        }

        public bool IsABTestKey(string key, string value)
        {
#if UNITY_EDITOR
            return true;
#elif UNITY_ANDROID
        return IsABTestAndroid(key, value);
#else
            return false;
#endif
        }

        public string GetABTestKey(string key)
        {
#if UNITY_EDITOR
            return "1";
#elif UNITY_ANDROID
        return GetABTestAndroid(key);
#else
            return "1";
#endif
        }

        public bool GetIsAdDebug()
        {
            AndroidJavaObject jo = GetMainActivity();
            bool isDebug = jo.Call<bool>("getIsAdDebug");
            return isDebug;
        }

        #region 安卓调用

        private bool GetAdTestAndroid()
        {
            AndroidJavaObject jo = GetMainActivity();
            bool isTest = jo.Call<bool>("getIsAdTest");
            return isTest;
        }

        private bool GetUmTestAndroid()
        {
            AndroidJavaObject jo = GetMainActivity();
            bool isTest = jo.Call<bool>("getIsUmTest");
            return isTest;
        }

        private bool GetUmDebugAndroid()
        {
            AndroidJavaObject jo = GetMainActivity();
            bool isDebug = jo.Call<bool>("getIsUmDebug");
            return isDebug;
        }

        private bool IsABTestAndroid(string key, string value)
        {
            AndroidJavaObject jo = GetMainActivity();
            bool isABkey = jo.Call<bool>("isABTestKey", key, value);
            return isABkey;
        }

        private string GetABTestAndroid(string key)
        {
            AndroidJavaObject jo = GetMainActivity();
            string value = jo.Call<string>("getABTestValue", key);
            return value;
        }

        private AndroidJavaObject GetMainActivity()
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            return jo;
        }

        #endregion 安卓调用
    }
}
