/*
 * Three tests check the ad code in three ways. The first runs the host with a demo and a command
 * script and searches the printed output for log lines. The second registers the Java-side classes
 * over one shared AdNetwork, sets up AdManager, then steps the engine frame by frame or by seconds
 * to see when callbacks run and when a failed video is loaded again. The third calls
 * HippoSdkAndroidSimpleton directly and compares the exact order of callbacks that its per-kind
 * listeners record.
 */
using System.Collections.Generic;
using JavaStandIns;
using jalvoLia;
using UnityEngine;
using Xunit;

public class AdTests
{
    // J19: a demo button reaches the network stand-in and the callbacks come back to the demo's logs.
    [Fact]
    public void SimpletonDemoButtonsReachTheNetworkAndLogTheCallbacks()
    {
        // The asserts after the echoed command look only at output printed after the click; if the
        // echo is missing, IndexOf gives -1 and Substring throws instead of an assert failing.
        string output = HostRun.Run("gui showInterstitial;quit", args: "--demo SimpletonDemo");
        // Checked on the whole output, not only the part after the click.
        Assert.Contains("HippoSDK初始化成功", output);
        string shown = output.Substring(output.IndexOf("> gui showInterstitial"));
        Assert.Contains("Simpleton.showInterstitialAd placement=YOUR_INTERSTITIAL_PLACEMENT_ID scene=hippo_default -> shown", shown);
        Assert.Contains("hippo_sdk : adClosed|YOUR_INTERSTITIAL_PLACEMENT_ID", shown);
        Assert.Contains("hippo_sdk : adloaded|interest|YOUR_INTERSTITIAL_PLACEMENT_ID", shown);
    }

    // J18: AdManager set up as GameManager does, over a network whose fill the test can take away.
    [Fact]
    public void HippoBackendErrorReloadsAfterTenSecondsAndOnlyARewardedClosePays()
    {
        // All three classes are registered over the same net, so changing a placement's fill
        // through net later affects the calls made through AdManager.
        JavaSide.Register();
        AdNetwork net = new AdNetwork();
        AndroidJavaRegistry.Register(HippoAdSdkStandIn.ClassName, new HippoAdSdkStandIn(net));
        AndroidJavaRegistry.Register("com.jaguar.ads.HippoRewardedVideoAd", new HippoAdClassStandIn(net, AdKind.Video, "Video"));
        AndroidJavaRegistry.Register("com.jaguar.ads.HippoInterstitialAd", new HippoAdClassStandIn(net, AdKind.Interstitial, "Inter"));
        new GameObject("Coroutines").AddComponent<CoroutineWrap>();
        AdManager ads = AdManager.Instance;
        // Keys come first, then the placement ids and callback class for each kind, then
        // CreateSDK, and only after that are both placements loaded.
        ads.InitSdk("key", "secret", "channel", string.Empty);
        ads.InitInterstitial<AdInterAction>(new string[] { GameGlobalData.AD_INTER });
        ads.InitVideo<AdVideoAction>(new string[] { GameGlobalData.AD_VEDIO });
        ads.CreateSDK(GdtSdkConstDefine.SdkType.TencentGDT);
        ads.LoadInterstitial(GameGlobalData.AD_INTER);
        ads.LoadVideo(GameGlobalData.AD_VEDIO);

        int paid = 0;
        // The reward does not run inside ShowVideo: paid stays 0 until one EngineLoop.Frame has
        // passed, and by then the video is loaded again.
        ads.ShowVideo(GameGlobalData.AD_VEDIO, () => paid++);
        Assert.Equal(0, paid);
        EngineLoop.Frame();
        Assert.Equal(1, paid);
        Assert.True(ads.IsLoad(GameGlobalData.AD_VEDIO));

        // This close arrives with no reward before it, so after a frame paid is still 1; a close
        // alone pays nothing.
        AdVideoAction unrewarded = new AdVideoAction();
        unrewarded.onComplete = () => paid++;
        unrewarded.Adevent.OnClose(GameGlobalData.AD_VEDIO);
        EngineLoop.Frame();
        Assert.Equal(1, paid);

        // With the fill gone, the show neither pays nor leaves the video loaded. The reload lands
        // between 9.8 and 10.1 seconds of engine time: the first RunSeconds stops just short of 10
        // s and the second goes past it.
        net.Find(AdKind.Video, GameGlobalData.AD_VEDIO).Loaded = false;
        ads.ShowVideo(GameGlobalData.AD_VEDIO, () => paid++);
        Assert.False(ads.IsLoad(GameGlobalData.AD_VEDIO));
        EngineLoop.RunSeconds(9.8f);
        Assert.False(ads.IsLoad(GameGlobalData.AD_VEDIO));
        EngineLoop.RunSeconds(0.3f);
        Assert.True(ads.IsLoad(GameGlobalData.AD_VEDIO));
        Assert.Equal(1, paid);
        // A placement that was never set up reports not loaded rather than throwing.
        Assert.False(ads.IsLoad("unknown"));

        bool closed = false;
        // Unlike the video reward, the interstitial's close callback has already run when
        // ShowInterstitial returns, with no frame in between.
        ads.ShowInterstitial(GameGlobalData.AD_INTER, () => closed = true);
        Assert.True(closed);
        Assert.True(ads.IsLoad(GameGlobalData.AD_INTER));
    }

    /// <summary>
    /// Uses the SDK layer directly, with no AdManager and no AdNetwork, so the logs show only what
    /// that layer reports.
    /// </summary>
    [Fact]
    public void BackendsDeliverEachCallbackToItsKindsListener()
    {
        JavaSide.Register();
        List<string> log = new List<string>();
        HippoSdkAndroidSimpleton simpleton = new HippoSdkAndroidSimpleton();
        simpleton.Init(new AdArgs
        {
            Appkey = "key", Appsecret = "secret",
            BannerIDs = new[] { "b" }, InterstitialIDs = new[] { "i" }, VideoIDs = new[] { "v" },
            BannerEvent = Listen("banner", log), InterstitialEvent = Listen("inter", log), VideoEvent = Listen("video", log)
        });
        simpleton.ShowVideo("v");
        simpleton.ShowInterstitial("i");
        simpleton.ShowInterstitial("nope");
        // Init loads banner, interstitial and video in that order; a video show gives reward,
        // close, then a reload; an interstitial show gives close and reload with no reward; an
        // unknown id goes to OnError with no reload. No show entries are expected, so any OnShow
        // call would fail the test.
        Assert.Equal(new[] { "banner load b", "inter load i", "video load v", "video reward v", "video close v", "video load v",
            "inter close i", "inter load i", "inter error unknown placement id: nope" }, log);
    }

    /// <summary>
    /// Each entry is tagged with its kind so the log shows which listener got it; reward entries
    /// leave out type and cost, and error entries log the message, not the id.
    /// </summary>
    static AdEventListen Listen(string kind, List<string> log)
    {
        return new AdEventListen
        {
            OnLoad = id => log.Add(kind + " load " + id),
            OnShow = id => log.Add(kind + " show " + id),
            OnReward = (id, type, cost) => log.Add(kind + " reward " + id),
            OnClose = id => log.Add(kind + " close " + id),
            OnError = (id, msg) => log.Add(kind + " error " + msg)
        };
    }
}
