/*
 * Exposes a static Unity facade over the Java Simpleton ad class, addressing banners,
 * interstitials and rewarded videos by placement ID. init passes the app key, secret and an init
 * listener proxy to Java. registCallBack wraps the four static callback fields in a listener
 * proxy. The three init methods register each placement ID, and the show and hide methods post
 * their Java calls onto the Android UI thread. Java calls back into the two nested proxy classes,
 * which forward to their delegates only when those are set.
 */
using System;
using UnityEngine;

public class Simpleton
{
    private static AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    /// <summary>
    /// Static initializers run the first time any Simpleton member is touched; Unity's player class
    /// exposes the running activity as a static field, which every UI-thread post uses.
    /// </summary>
    private static AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    private static AndroidJavaClass simpleton = new AndroidJavaClass("com.jaguar.ads.simple.Simpleton");

    /// <summary>
    /// Scene name supplied by the one-argument show overloads.
    /// </summary>
    private static String HippoDefaultScence = "hippo_default";


    public static HippoAdLoaded callback_adload;
    public static HippoRewarded callback_reward;
    public static HippoAdError callback_error;
    public static HippoAdClosed callback_closed;

    /// <summary>
    /// Implements the Java SdkListener interface; Java invokes these methods by name, so their
    /// names and parameter lists must match that interface.
    /// </summary>
    public class HippoSDKInitListenerProxy : AndroidJavaProxy
    {
        public HippoSDKInitSucess initSucess;
        public HippoSDKInitError initError;

        public HippoSDKInitListenerProxy() : base("com.jaguar.ads.SdkListener")
        {
        }

        public void onLoadSuccess()
        {
            if (initSucess != null)
            {
                initSucess();
            }
        }

        /// <summary>
        /// A null initError silently drops the failure message.
        /// </summary>
        public void onLoadFailed(String message)
        {
            if (initError != null)
            {
                initError(message);
            }
        }
    }

    /// <summary>
    /// The activity is passed first, ahead of the credentials; nothing is returned here, so success
    /// or failure reaches Unity only through initListener.
    /// </summary>
    public static void init(string appkey, string appsecret, HippoSDKInitListenerProxy initListener)
    {
        simpleton.CallStatic("init", currentActivity, appkey, appsecret, initListener);
    }

    /// <summary>
    /// Implements SimpletonListener; each method is looked up by name from Java, and a null
    /// delegate turns that event into a no-op.
    /// </summary>
    public class SimpletonListenerProxy : AndroidJavaProxy
    {
        public HippoAdLoaded adLoaded;
        public HippoRewarded rewarded;
        public HippoAdError adError;
        public HippoAdClosed adClosed;

        public SimpletonListenerProxy() : base("com.jaguar.ads.simple.SimpletonListener")
        {
        }


        public void onAdLoadSucceed(String adType, string hippoPlacementId)
        {
            if (adLoaded != null)
            {
                adLoaded(adType, hippoPlacementId);
            }
        }

        public void onVideoCompleteRewarded(String hippoPlacementId)
        {
            if (rewarded != null)
            {
                rewarded(hippoPlacementId);
            }
        }

        public void onAdLoadError(String adType, String errorMessage)
        {
            if (adError != null)
            {
                adError(adType, errorMessage);
            }
        }

        public void onAdClosed(String adType, string hippoPlacementId)
        {
            if (adClosed != null)
            {
                adClosed(adType, hippoPlacementId);
            }
        }

    }



    //安卓log 错误
    public static void AndroidLogE(String message)
    {
        // Routes the message to a static Java logging method; registCallBack and the demo use it
        // for tracing.
        Simpleton.simpleton.CallStatic("hippoSDKELog", message);

    }



    /// <summary>
    /// Builds a fresh proxy from the callback fields as they are right now; a field reassigned
    /// afterwards has no effect until this is called again, and each call hands Java a new proxy.
    /// </summary>
    public static void registCallBack()
    {
        SimpletonListenerProxy proxy = new SimpletonListenerProxy();
        proxy.adLoaded = callback_adload;
        proxy.rewarded = callback_reward;
        proxy.adError = callback_error;
        proxy.adClosed = callback_closed;
        AndroidLogE("-------unity回调registCallBack---------");
        simpleton.CallStatic("setSimpletonListener", proxy);
    }


    /// <summary>
    /// Switches on logging by setting a static flag on the Java Console class; no state in this
    /// class changes.
    /// </summary>
    public static void logMode()
    {
        AndroidJavaClass consoles = new AndroidJavaClass("com.jaguar.debug.Console");
        consoles.SetStatic<bool>("LOG_FLAG", true);
    }

    //初始化banner广告
    public static void initBannerAd(string[] ids)
    {
        // A null array is ignored and an empty one makes no calls; otherwise each ID, duplicates
        // included, gets its own Java call, in array order.
        if (ids != null)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                simpleton.CallStatic("initBannerAd", ids[i]);
            }

        }
    }

    //初始化插屏广告
    public static void initInterstitialAd(string[] ids)
    {
        // Same null and per-ID handling as initBannerAd.
        if (ids != null)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                simpleton.CallStatic("initInterstitialAd", ids[i]);
            }

        }
    }

    //初始化视频广告
    public static void initRewardedVideoAd(string[] ids)
    {
        // Same null and per-ID handling as initBannerAd.
        if (ids != null)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                simpleton.CallStatic("initRewardedVideoAd", ids[i]);
            }

        }
    }


    public static void showBannerAd(string hippoPlacementId)
    {
        // For example, showBannerAd("id") becomes showBannerAd("id", "hippo_default").
        showBannerAd(hippoPlacementId, HippoDefaultScence);
    }
    public static void showBannerAd(string hippoPlacementId, String scence)
    {
        // The lambda captures the ID and scene and runs later on the UI thread, so this returns
        // before the Java show call is made.
        RunOnUIThread(new AndroidJavaRunnable(() => {
            simpleton.CallStatic("showBannerAd", hippoPlacementId, scence);
        }));
    }
    public static void hideBannerAd(string hippoPlacementId)
    {
            RunOnUIThread(new AndroidJavaRunnable(() => {
                simpleton.CallStatic("hideBannerAd", hippoPlacementId);
            }));
        
    }
    public static void showInterstitialAd(string hippoPlacementId)
    {
        showInterstitialAd(hippoPlacementId, HippoDefaultScence);
    }
    public static void showInterstitialAd(string hippoPlacementId, String scence)
    {
            RunOnUIThread(new AndroidJavaRunnable(() => {
                simpleton.CallStatic("showInterstitialAd", hippoPlacementId, scence);
            }));
        
    }
    public static void showVideoAd(string hippoPlacementId)
    {
        showVideoAd(hippoPlacementId, HippoDefaultScence);
    }
    public static void showVideoAd(string hippoPlacementId, String scence)
    {
            RunOnUIThread(new AndroidJavaRunnable(() => {
                simpleton.CallStatic("showVideoAd", hippoPlacementId, scence);
            }));
    }

    /// <summary>
    /// Every show and hide path funnels through here so the Java ad calls run on the Android UI
    /// thread.
    /// </summary>
    private static void RunOnUIThread(AndroidJavaRunnable r)
    {
        currentActivity.Call("runOnUiThread", r);
    }

    //广告平台回调函数类型定义
    public delegate void HippoSDKInitSucess();
    /// <summary>
    /// These signatures match the proxy methods that invoke them; for example,
    /// onAdLoadSucceed(adType, hippoPlacementId) calls HippoAdLoaded with the same two strings.
    /// </summary>
    public delegate void HippoSDKInitError(string errorMessage);
    public delegate void HippoAdLoaded(string adType, string hippoPlacementId);
    public delegate void HippoRewarded(string hippoPlacementId);
    public delegate void HippoAdError(string adType, string errorMessage);
    public delegate void HippoAdClosed(string adType, string hippoPlacementId);



    //判断是否有广告能展示
    public static bool IsLoadedAd(string hippoPlacementId)
    {
        // Unlike the show methods, this calls Java directly on the calling thread and returns its
        // boolean synchronously.
        return Simpleton.simpleton.CallStatic<bool>("isLoaded", hippoPlacementId);
    }
}
