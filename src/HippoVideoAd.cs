/*
 * Wraps one Android rewarded-video ad object for Unity as a process-wide singleton. getInstance
 * builds it on first use by asking the Java class for an instance tied to the placement ID.
 * registCallBack copies the public delegate fields into a listener proxy handed to Java. loadAd
 * and showAd post the Java load and show calls onto the current activity's UI thread. Callbacks
 * must be assigned before registCallBack, because the proxy takes the delegate values present at
 * that moment and later changes to the fields never reach it.
 */
using System;
using UnityEngine;

public sealed class HippoVideoAd : System.IDisposable
{
    private static AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    private static AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

    /// <summary>
    /// Shared by every caller; once set it is never replaced or cleared.
    /// </summary>
    private static HippoVideoAd hippoVideoAd = null;
    private AndroidJavaObject androidHippoVideoAd;

    public HippoVideoAdLoaded CallBack_AdLoad;
    public HippoVideoAdError CallBack_AdError;
    public HippoVideoAdReward CallBack_AdReward;
    public HippoVideoAdClick CallBack_AdClick;
    public HippoVideoAdClose CallBack_AdClose;
    public HippoVideoAdStart CallBack_AdStart;
    public HippoVideoAdShow CallBack_AdShow;


    private HippoVideoAd(string placementID)
    {
        AndroidJavaClass mAndroidJavaClass = new AndroidJavaClass("com.jaguar.ads.HippoRewardedVideoAd");
        androidHippoVideoAd = mAndroidJavaClass.CallStatic<AndroidJavaObject>("getInstance", placementID);

    }

    public static HippoVideoAd getInstance(string placementID)
    {
        // Only the first placement ID is used: getInstance("a") followed by getInstance("b")
        // returns the object built for "a" both times.
        if (hippoVideoAd == null)
        {
            hippoVideoAd = new HippoVideoAd(placementID);
        }
        return hippoVideoAd;
    }


    public void registCallBack()
    {
        HippoVideoListenerProxy proxy = new HippoVideoListenerProxy();
        proxy.adError = CallBack_AdError;
        proxy.adLoaded = CallBack_AdLoad;
        proxy.adReward = CallBack_AdReward;
        proxy.adClose = CallBack_AdClose;
        proxy.adStart = CallBack_AdStart;
        proxy.adShow = CallBack_AdShow;
        proxy.adClick = CallBack_AdClick;
        androidHippoVideoAd.Call("setAdListener", proxy);
    }


    public void loadAd()
    {
        // Posted through runOnUiThread so the Java load call runs on the Android UI thread; this
        // method returns before the load starts.
        currentActivity.Call("runOnUiThread",
            new AndroidJavaRunnable(() => {
                androidHippoVideoAd.Call("load");
            }));
    }

    public void showAd()
    {
        currentActivity.Call("runOnUiThread",
               new AndroidJavaRunnable(() => { androidHippoVideoAd.Call<bool>("show"); }));
    }



    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool iAmBeingCalledFromDisposeAndNotFinalize)
    {

    }

}
