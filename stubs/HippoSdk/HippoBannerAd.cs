// Stand-in for the ad SDK's C# side: one banner placement, wrapping the Java object that
// com.jaguar.ads.HippoBannerAd.getInstance(placementId) returns.
using UnityEngine;

public class HippoBannerAd
{
    private readonly AndroidJavaObject androidBannerAd;

    public HippoBannerAdLoaded CallBack_AdLoad;
    public HippoBannerAdShow CallBack_AdShow;
    public HippoBannerAdClick CallBack_AdClick;
    public HippoBannerAdError CallBack_AdError;

    public HippoBannerAd(string placementId)
    {
        androidBannerAd = new AndroidJavaClass("com.jaguar.ads.HippoBannerAd")
            .CallStatic<AndroidJavaObject>("getInstance", placementId);
    }

    /// <summary>
    /// Copies the current CallBack_ fields into a new listener and hands it to the Java ad.
    /// </summary>
    public void registCallBack()
    {
        HippoBannerListenerProxy proxy = new HippoBannerListenerProxy();
        proxy.adLoaded = CallBack_AdLoad;
        proxy.adShow = CallBack_AdShow;
        proxy.adClick = CallBack_AdClick;
        proxy.adError = CallBack_AdError;
        androidBannerAd.Call("setAdListener", proxy);
    }

    public void loadAd()
    {
        CurrentActivity().Call("runOnUiThread",
            new AndroidJavaRunnable(() => { androidBannerAd.Call("load"); }));
    }

    public void showAd()
    {
        CurrentActivity().Call("runOnUiThread",
            new AndroidJavaRunnable(() => { androidBannerAd.Call<bool>("show"); }));
    }

    private static AndroidJavaObject CurrentActivity()
    {
        return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
    }
}

/// <summary>
/// Java calls these methods by name (interface com.jaguar.ads.BannerAdListener). An unset callback
/// is skipped.
/// </summary>
public class HippoBannerListenerProxy : AndroidJavaProxy
{
    public HippoBannerAdLoaded adLoaded;
    public HippoBannerAdShow adShow;
    public HippoBannerAdClick adClick;
    public HippoBannerAdError adError;

    public HippoBannerListenerProxy() : base("com.jaguar.ads.BannerAdListener")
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

    public void onAdError(int errorCode, string errorMessage)
    {
        if (adError != null)
        {
            adError(errorCode, errorMessage);
        }
    }
}
