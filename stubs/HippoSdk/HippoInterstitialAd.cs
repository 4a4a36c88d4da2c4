// Stand-in for the ad SDK's C# side: one interstitial placement, wrapping the Java object that
// com.jaguar.ads.HippoInterstitialAd.getInstance(placementId) returns.
using UnityEngine;

public class HippoInterstitialAd
{
    private readonly AndroidJavaObject androidInterstitialAd;

    public HippoInterstitialAdLoaded CallBack_AdLoad;
    public HippoInterstitialAdShow CallBack_AdShow;
    public HippoInterstitialAdClick CallBack_AdClick;
    public HippoInterstitialAdClose CallBack_AdClose;
    public HippoInterstitialAdError CallBack_AdError;

    public HippoInterstitialAd(string placementId)
    {
        androidInterstitialAd = new AndroidJavaClass("com.jaguar.ads.HippoInterstitialAd")
            .CallStatic<AndroidJavaObject>("getInstance", placementId);
    }

    /// <summary>
    /// Copies the current CallBack_ fields into a new listener and hands it to the Java ad.
    /// </summary>
    public void registCallBack()
    {
        HippoInterstitialListenerProxy proxy = new HippoInterstitialListenerProxy();
        proxy.adLoaded = CallBack_AdLoad;
        proxy.adShow = CallBack_AdShow;
        proxy.adClick = CallBack_AdClick;
        proxy.adClose = CallBack_AdClose;
        proxy.adError = CallBack_AdError;
        androidInterstitialAd.Call("setAdListener", proxy);
    }

    public void loadAd()
    {
        CurrentActivity().Call("runOnUiThread",
            new AndroidJavaRunnable(() => { androidInterstitialAd.Call("load"); }));
    }

    /// <summary>
    /// The bool show returns is not used; a failed show reports through the error callback.
    /// </summary>
    public void showAd()
    {
        CurrentActivity().Call("runOnUiThread",
            new AndroidJavaRunnable(() => { androidInterstitialAd.Call<bool>("show"); }));
    }

    private static AndroidJavaObject CurrentActivity()
    {
        return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
    }
}

/// <summary>
/// Java calls these methods by name (interface com.jaguar.ads.InterstitialAdListener). An unset
/// callback is skipped.
/// </summary>
public class HippoInterstitialListenerProxy : AndroidJavaProxy
{
    public HippoInterstitialAdLoaded adLoaded;
    public HippoInterstitialAdShow adShow;
    public HippoInterstitialAdClick adClick;
    public HippoInterstitialAdClose adClose;
    public HippoInterstitialAdError adError;

    public HippoInterstitialListenerProxy() : base("com.jaguar.ads.InterstitialAdListener")
    {
    }

    public void onAdLoaded()
    {
        if (adLoaded != null)
        {
            adLoaded();
        }
    }

    public void onAdShow()
    {
        if (adShow != null)
        {
            adShow();
        }
    }

    public void onAdClicked()
    {
        if (adClick != null)
        {
            adClick();
        }
    }

    public void onAdClosed()
    {
        if (adClose != null)
        {
            adClose();
        }
    }

    public void onAdError(int errorCode, string errorMessage)
    {
        if (adError != null)
        {
            adError(errorCode, errorMessage);
        }
    }
}
