// Stand-in for the ad SDK's C# side: the rewarded video listener that src/HippoVideoAd.cs fills
// and hands to the Java ad. Java calls these methods by name (interface
// com.jaguar.ads.RewardedVideoAdListener). An unset callback is skipped.
using UnityEngine;

public class HippoVideoListenerProxy : AndroidJavaProxy
{
    public HippoVideoAdError adError;
    public HippoVideoAdLoaded adLoaded;
    public HippoVideoAdReward adReward;
    public HippoVideoAdClose adClose;
    public HippoVideoAdStart adStart;
    public HippoVideoAdShow adShow;
    public HippoVideoAdClick adClick;

    public HippoVideoListenerProxy() : base("com.jaguar.ads.RewardedVideoAdListener")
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

    public void onVideoStart()
    {
        if (adStart != null)
        {
            adStart();
        }
    }

    public void onAdClicked()
    {
        if (adClick != null)
        {
            adClick();
        }
    }

    public void onRewarded()
    {
        if (adReward != null)
        {
            adReward();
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
