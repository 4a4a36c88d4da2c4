// Stand-in for the Hippo ad SDK's simplified Java API com.jaguar.ads.simple.Simpleton: init with an
// SdkListener, placements registered (and loaded) per kind, show/hide by placement id, one
// SimpletonListener for all callbacks, told apart by adType "banner", "interest" or "reward".
using UnityEngine;

namespace JavaStandIns
{
    /// <summary>
    /// Registering a placement loads it at once (onAdLoadSucceed). A shown interstitial or video
    /// closes at once (a video rewards first) and loads again, so the next show can go on. What
    /// cannot go on gives onAdLoadError(adType, message).
    /// </summary>
    public sealed class SimpletonStandIn : JavaClassStandIn
    {
        public const string ClassName = "com.jaguar.ads.simple.Simpleton";

        private readonly AdNetwork m_network;
        private AndroidJavaProxy m_listener;

        public SimpletonStandIn(AdNetwork network)
        {
            m_network = network;
        }

        private static string AdType(AdKind kind)
        {
            switch (kind)
            {
                case AdKind.Interstitial:
                    return "interest";
                case AdKind.Video:
                    return "reward";
                default:
                    return "banner";
            }
        }

        public override object CallStatic(string method, object[] args)
        {
            switch (method)
            {
                case "init":
                    Init(args);
                    return null;
                case "hippoSDKELog":
                    AdNetwork.Print("Simpleton.hippoSDKELog " + JavaArgs.Get<string>(args, 0, method));
                    return null;
                case "setSimpletonListener":
                    m_listener = JavaArgs.Get<AndroidJavaProxy>(args, 0, method);
                    AdNetwork.Print("Simpleton.setSimpletonListener listener="
                        + (m_listener == null ? "null" : m_listener.javaInterface));
                    return null;
                case "initBannerAd":
                    Register(AdKind.Banner, JavaArgs.Get<string>(args, 0, method), method);
                    return null;
                case "initInterstitialAd":
                    Register(AdKind.Interstitial, JavaArgs.Get<string>(args, 0, method), method);
                    return null;
                case "initRewardedVideoAd":
                    Register(AdKind.Video, JavaArgs.Get<string>(args, 0, method), method);
                    return null;
                case "showBannerAd":
                    Show(AdKind.Banner, JavaArgs.Get<string>(args, 0, method), JavaArgs.Get<string>(args, 1, method), method);
                    return null;
                case "showInterstitialAd":
                    Show(AdKind.Interstitial, JavaArgs.Get<string>(args, 0, method), JavaArgs.Get<string>(args, 1, method), method);
                    return null;
                case "showVideoAd":
                    Show(AdKind.Video, JavaArgs.Get<string>(args, 0, method), JavaArgs.Get<string>(args, 1, method), method);
                    return null;
                case "hideBannerAd":
                    HideBanner(JavaArgs.Get<string>(args, 0, method));
                    return null;
                case "isLoaded":
                {
                    string id = JavaArgs.Get<string>(args, 0, method);
                    bool loaded = m_network.IsLoaded(id);
                    AdNetwork.Print("Simpleton.isLoaded placement=" + id + " -> " + (loaded ? "true" : "false"));
                    return loaded;
                }
                default:
                    return base.CallStatic(method, args);
            }
        }

        /// <summary>
        /// init(activity, appKey, appSecret, SdkListener): onLoadSuccess when key and secret are
        /// given, else onLoadFailed.
        /// </summary>
        private void Init(object[] args)
        {
            string appKey = JavaArgs.Get<string>(args, 1, "init");
            string appSecret = JavaArgs.Get<string>(args, 2, "init");
            AndroidJavaProxy sdkListener = JavaArgs.Get<AndroidJavaProxy>(args, 3, "init");
            Callbacks callbacks = new Callbacks(sdkListener);
            if (string.IsNullOrEmpty(appKey) || string.IsNullOrEmpty(appSecret))
            {
                callbacks.Add("onLoadFailed", "appKey or appSecret is empty");
            }
            else
            {
                m_network.Initialized = true;
                callbacks.Add("onLoadSuccess");
            }
            callbacks.PrintAndDeliver("Simpleton.init appKey=" + appKey + " appSecret=" + appSecret);
        }

        private void Register(AdKind kind, string id, string method)
        {
            m_network.Register(kind, id);
            Callbacks callbacks = new Callbacks(m_listener);
            Load(kind, id, callbacks);
            callbacks.PrintAndDeliver("Simpleton." + method + " placement=" + id);
        }

        private void Load(AdKind kind, string id, Callbacks callbacks)
        {
            string message;
            if (m_network.LoadError(kind, id, out message) != 0)
            {
                callbacks.Add("onAdLoadError", AdType(kind), message);
                return;
            }
            m_network.Find(kind, id).Loaded = true;
            callbacks.Add("onAdLoadSucceed", AdType(kind), id);
        }

        private void Show(AdKind kind, string id, string scene, string method)
        {
            Callbacks callbacks = new Callbacks(m_listener);
            string call = "Simpleton." + method + " placement=" + id + " scene=" + scene;
            string message;
            if (m_network.ShowError(kind, id, out message) != 0)
            {
                callbacks.Add("onAdLoadError", AdType(kind), message).PrintAndDeliver(call);
                return;
            }
            Placement placement = m_network.Find(kind, id);
            switch (kind)
            {
                case AdKind.Banner:
                    placement.Visible = true;
                    callbacks.PrintAndDeliver(call, "shown");
                    return;
                case AdKind.Video:
                    callbacks.Add("onVideoCompleteRewarded", id);
                    break;
            }
            placement.Loaded = false;
            callbacks.Add("onAdClosed", AdType(kind), id);
            Load(kind, id, callbacks);
            callbacks.PrintAndDeliver(call, "shown");
        }

        /// <summary>
        /// A banner that is up goes away with onAdClosed; otherwise nothing happens.
        /// </summary>
        private void HideBanner(string id)
        {
            Callbacks callbacks = new Callbacks(m_listener);
            Placement placement = m_network.Find(AdKind.Banner, id);
            string outcome;
            if (placement != null && placement.Visible)
            {
                placement.Visible = false;
                callbacks.Add("onAdClosed", AdType(AdKind.Banner), id);
                outcome = "hidden";
            }
            else
            {
                outcome = "no banner shown";
            }
            callbacks.PrintAndDeliver("Simpleton.hideBannerAd placement=" + id, outcome);
        }
    }
}
