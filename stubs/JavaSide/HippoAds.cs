// Stand-in for the Hippo ad SDK's per-placement Java API: com.jaguar.ads.HippoAdSdk (init, debugMode),
// com.jaguar.ads.HippoRewardedVideoAd / HippoInterstitialAd / HippoBannerAd (getInstance, then
// setAdListener, load, show on the ad object) and com.jaguar.debug.Console (LOG_FLAG).
using System.Collections.Generic;
using UnityEngine;

namespace JavaStandIns
{
    /// <summary>
    /// com.jaguar.ads.HippoAdSdk: init marks the SDK ready when key and secret are given; debugMode
    /// is only printed.
    /// </summary>
    public sealed class HippoAdSdkStandIn : JavaClassStandIn
    {
        public const string ClassName = "com.jaguar.ads.HippoAdSdk";

        private readonly AdNetwork m_network;

        public HippoAdSdkStandIn(AdNetwork network)
        {
            m_network = network;
        }

        public override object CallStatic(string method, object[] args)
        {
            switch (method)
            {
                case "init":
                {
                    string appKey = JavaArgs.Get<string>(args, 1, method);
                    string appSecret = JavaArgs.Get<string>(args, 2, method);
                    string channel = JavaArgs.Get<string>(args, 3, method);
                    string call = "HippoAdSdk.init appKey=" + appKey + " appSecret=" + appSecret + " channel=" + channel;
                    if (string.IsNullOrEmpty(appKey) || string.IsNullOrEmpty(appSecret))
                    {
                        AdNetwork.Print(call + " -> failed: appKey or appSecret is empty");
                    }
                    else
                    {
                        m_network.Initialized = true;
                        AdNetwork.Print(call + " -> initialized");
                    }
                    return null;
                }
                case "debugMode":
                    AdNetwork.Print("HippoAdSdk.debugMode -> log on");
                    return null;
                default:
                    return base.CallStatic(method, args);
            }
        }
    }

    /// <summary>
    /// The Java class of one ad kind; getInstance gives one ad object per placement id and makes a
    /// non-empty id known.
    /// </summary>
    public sealed class HippoAdClassStandIn : JavaClassStandIn
    {
        private readonly AdNetwork m_network;
        private readonly AdKind m_kind;
        private readonly string m_name;
        private readonly Dictionary<string, HippoAdObjectStandIn> m_objects = new Dictionary<string, HippoAdObjectStandIn>();

        public HippoAdClassStandIn(AdNetwork network, AdKind kind, string name)
        {
            m_network = network;
            m_kind = kind;
            m_name = name;
        }

        public override object CallStatic(string method, object[] args)
        {
            if (method != "getInstance")
            {
                return base.CallStatic(method, args);
            }
            // Both a null and an empty id map to the same ad object under the empty key, and the
            // network does not register an empty id.
            string id = JavaArgs.Get<string>(args, 0, method) ?? string.Empty;
            HippoAdObjectStandIn ad;
            if (!m_objects.TryGetValue(id, out ad))
            {
                m_network.Register(m_kind, id);
                ad = new HippoAdObjectStandIn(m_network, m_kind, m_name, id);
                m_objects.Add(id, ad);
            }
            AdNetwork.Print(m_name + ".getInstance placement=" + id);
            return ad;
        }
    }

    /// <summary>
    /// One ad object: load marks its placement loaded (onAdLoaded); show plays a loaded ad at once:
    /// video onAdShow, onVideoStart, onRewarded, onAdClosed; interstitial onAdShow, onAdClosed;
    /// banner onAdShow and stays up. A video or interstitial must be loaded again before the next
    /// show. Anything that cannot go on gives onAdError(code, message).
    /// </summary>
    public sealed class HippoAdObjectStandIn : JavaObjectStandIn
    {
        private readonly AdNetwork m_network;
        private readonly AdKind m_kind;
        private readonly string m_name;
        private readonly string m_id;
        private AndroidJavaProxy m_listener;

        public HippoAdObjectStandIn(AdNetwork network, AdKind kind, string name, string id)
        {
            m_network = network;
            m_kind = kind;
            m_name = name;
            m_id = id;
        }

        public override object Call(string method, object[] args)
        {
            string call = m_name + "(" + m_id + ")." + method;
            switch (method)
            {
                case "setAdListener":
                    m_listener = JavaArgs.Get<AndroidJavaProxy>(args, 0, method);
                    AdNetwork.Print(call + " listener=" + (m_listener == null ? "null" : m_listener.javaInterface));
                    return null;
                case "load":
                    Load(call);
                    return null;
                case "show":
                    return Show(call);
                default:
                    return base.Call(method, args);
            }
        }

        private void Load(string call)
        {
            Callbacks callbacks = new Callbacks(m_listener);
            string message;
            int code = m_network.LoadError(m_kind, m_id, out message);
            if (code != 0)
            {
                callbacks.Add("onAdError", code, message).PrintAndDeliver(call);
                return;
            }
            m_network.Find(m_kind, m_id).Loaded = true;
            callbacks.Add("onAdLoaded").PrintAndDeliver(call);
        }

        private bool Show(string call)
        {
            Callbacks callbacks = new Callbacks(m_listener);
            string message;
            int code = m_network.ShowError(m_kind, m_id, out message);
            if (code != 0)
            {
                callbacks.Add("onAdError", code, message).PrintAndDeliver(call, "false");
                return false;
            }
            Placement placement = m_network.Find(m_kind, m_id);
            callbacks.Add("onAdShow");
            switch (m_kind)
            {
                case AdKind.Video:
                    placement.Loaded = false;
                    callbacks.Add("onVideoStart").Add("onRewarded").Add("onAdClosed");
                    break;
                case AdKind.Interstitial:
                    placement.Loaded = false;
                    callbacks.Add("onAdClosed");
                    break;
                case AdKind.Banner:
                    placement.Visible = true;
                    break;
            }
            callbacks.PrintAndDeliver(call, "true");
            return true;
        }
    }

    /// <summary>
    /// com.jaguar.debug.Console: setting the static LOG_FLAG is printed.
    /// </summary>
    public sealed class DebugConsoleStandIn : JavaClassStandIn
    {
        public const string ClassName = "com.jaguar.debug.Console";

        public override void SetStatic(string field, object value)
        {
            if (field != "LOG_FLAG")
            {
                base.SetStatic(field, value);
                return;
            }
            if (!(value is bool))
            {
                throw new System.ArgumentException("LOG_FLAG is a boolean");
            }
            // The value is only printed and not kept, whereas a real Java static field holds what
            // is set and gives it back on a later read.
            AdNetwork.Print("Console.LOG_FLAG = " + ((bool)value ? "true" : "false"));
        }
    }
}
