// Registers the Java-side stand-ins (the player activity, the ad network's Java classes) with the
// Android bridge of the UnityEngine stand-in, each with fresh state.
using UnityEngine;
using JavaStandIns;

public static class JavaSide
{
    public static void Register()
    {
        UnityPlayerStandIn player = new UnityPlayerStandIn();
        AdNetwork network = new AdNetwork();
        AndroidJavaRegistry.Register(UnityPlayerStandIn.ClassName, player);
        AndroidJavaRegistry.Register(HippoAdSdkStandIn.ClassName, new HippoAdSdkStandIn(network));
        AndroidJavaRegistry.Register("com.jaguar.ads.HippoRewardedVideoAd",
            new HippoAdClassStandIn(network, AdKind.Video, "HippoRewardedVideoAd"));
        AndroidJavaRegistry.Register("com.jaguar.ads.HippoInterstitialAd",
            new HippoAdClassStandIn(network, AdKind.Interstitial, "HippoInterstitialAd"));
        AndroidJavaRegistry.Register("com.jaguar.ads.HippoBannerAd",
            new HippoAdClassStandIn(network, AdKind.Banner, "HippoBannerAd"));
        AndroidJavaRegistry.Register(SimpletonStandIn.ClassName, new SimpletonStandIn(network));
        AndroidJavaRegistry.Register(DebugConsoleStandIn.ClassName, new DebugConsoleStandIn());
    }
}
