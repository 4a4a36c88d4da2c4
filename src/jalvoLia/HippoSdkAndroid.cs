/*
 * Adapts the Hippo SDK to AdBase with a single SDK object for each ad kind. Init starts the SDK on
 * the Google Play channel. It builds the banner, interstitial and video objects from the first ID
 * of each non-empty list and wires each SDK callback to the matching AdEventListen delegate. The
 * load and show methods ignore id when choosing the ad and act on that one object per kind. The
 * show methods record id in _curShowID, and every callback reports that value as the ad ID.
 */
using UnityEngine;


namespace jalvoLia
{
    public class HippoSdkAndroid : AdBase
    {
        HippoBannerAd _banner;
        HippoInterstitialAd _interstitial;
        HippoVideoAd _video;

        /// <summary>
        /// One value shared by all three ad kinds: the id from the most recent show call. It is
        /// null before any show, so the first load events report a null ID. After ShowVideo("v1"),
        /// a banner load event also reports "v1".
        /// </summary>
        string _curShowID;

        public HippoSdkAndroid()
        {

        }

        public override void Init(AdArgs args)
        {
            base.Init(args);
            // The channel is fixed here, so args.Appchannel is not used.
            HippoSdk.init(args.Appkey, args.Appsecret, HippoSdk.CHANNEL_GOOGLEPLAY);

            // Only index 0 of each list gets an SDK object, even though AdManager registers every
            // ID in the list.
            if (!isEmpty(args.BannerIDs))
            {
                CreateBanner(args.BannerIDs[0], args.BannerEvent);
            }

            if (!isEmpty(args.InterstitialIDs))
            {
                CreateInterstitia(args.InterstitialIDs[0], args.InterstitialEvent);
            }

            if (!isEmpty(args.VideoIDs))
            {
                CreateVideo(args.VideoIDs[0], args.VideoEvent);
            }
        }

        public override void SetDebug(bool isDebug)
        {
            base.SetDebug(isDebug);
            // This only switches debug mode on. A later call with false does not switch it off.
            if (_isDebug)
            {
                HippoSdk.debugMode();
            }
        }

        public override void LoadBanner(string id)
        {
            base.LoadBanner(id);
            // _banner stays null when Init received no banner IDs, so this needs at least one
            // banner ID. The interstitial and video methods below have the same requirement.
            _banner.loadAd();
        }

        public override void LoadInterstitial(string id)
        {
            base.LoadInterstitial(id);
            _interstitial.loadAd();
        }

        public override void LoadVideo(string id)
        {
            base.LoadVideo(id);
            _video.loadAd();
        }

        public override void ShowBanner(string id)
        {
            base.ShowBanner(id);
            // Set before showAd so that callbacks raised by this show report this id.
            _curShowID = id;
            _banner.showAd();
        }

        public override void ShowInterstitial(string id)
        {
            base.ShowInterstitial(id);
            _curShowID = id;
            _interstitial.showAd();
        }

        public override void ShowVideo(string id)
        {
            base.ShowVideo(id);
            _curShowID = id;
            _video.showAd();
        }

        void CreateBanner(string id, AdEventListen events)
        {
            // The listener object is captured when the callbacks are built, so reassigning
            // AdArgs.BannerEvent later does not reach them.
            AdEventListen listener = events;
            _banner = new HippoBannerAd(id);
            _banner.CallBack_AdLoad = delegate ()
            {
                if (_isDebug)
                    Debug.Log("banner CallBack_AdLoad");
                // The delegate is invoked without a null check, so the listener and this delegate
                // must be set by the time the SDK calls back.
                listener.OnLoad(_curShowID);
            };

            _banner.CallBack_AdShow = delegate ()
            {
                if (_isDebug)
                    Debug.Log("banner CallBack_AdShow");
                listener.OnShow(_curShowID);
            };

            _banner.CallBack_AdClick = delegate ()
            {
                if (_isDebug)
                    Debug.Log("banner CallBack_AdClick");
                listener.OnClick(_curShowID);
            };

            _banner.CallBack_AdError = delegate (int errorcode, string errormsg)
            {
                if (_isDebug)
                    Debug.Log(string.Format("banner CallBack_AdError{0}, {1}", errorcode, errormsg));
                // The code and message are concatenated with no separator, so code 3 with message
                // "timeout" gives "3timeout".
                listener.OnError(_curShowID, errorcode + errormsg);
            };

            _banner.registCallBack();
        }

        void CreateInterstitia(string id, AdEventListen events)
        {
            AdEventListen listener = events;

            _interstitial = new HippoInterstitialAd(id);
            _interstitial.CallBack_AdLoad = delegate ()
            {
                if (_isDebug)
                    Debug.Log("interstitial CallBack_AdLoad");
                listener.OnLoad(_curShowID);
            };

            _interstitial.CallBack_AdShow = delegate ()
            {
                if (_isDebug)
                    Debug.Log("interstitial CallBack_AdShow");
                listener.OnShow(_curShowID);
            };

            _interstitial.CallBack_AdClick = delegate ()
            {
                if (_isDebug)
                    Debug.Log("interstitial CallBack_AdClick");
                listener.OnClick(_curShowID);
            };

            _interstitial.CallBack_AdClose = delegate ()
            {
                if (_isDebug)
                    Debug.Log("interstitial CallBack_AdClose");
                listener.OnClose(_curShowID);
            };

            _interstitial.CallBack_AdError = delegate (int errorcode, string errormsg)
            {
                if (_isDebug)
                    Debug.Log(string.Format("interstitial CallBack_AdError{0}, {1}", errorcode, errormsg));
                listener.OnError(_curShowID, errorcode + errormsg);
            };

            _interstitial.registCallBack();
        }

        void CreateVideo(string id, AdEventListen events)
        {
            AdEventListen listener = events;

            _video = HippoVideoAd.getInstance(id);
            _video.CallBack_AdLoad = delegate ()
            {
                if (_isDebug)
                    Debug.Log("video CallBack_AdLoad");
                listener.OnLoad(_curShowID);
            };

            _video.CallBack_AdShow = delegate ()
            {
                if (_isDebug)
                    Debug.Log("video CallBack_AdShow");
                listener.OnShow(_curShowID);
            };

            _video.CallBack_AdClick = delegate ()
            {
                if (_isDebug)
                    Debug.Log("video CallBack_AdClick");
                listener.OnClick(_curShowID);
            };

            _video.CallBack_AdClose = delegate ()
            {
                if (_isDebug)
                    Debug.Log("video CallBack_AdClose");
                // events and listener refer to the same object, so this behaves like the other
                // callbacks.
                events.OnClose(_curShowID);
            };

            _video.CallBack_AdReward = delegate ()
            {
                if (_isDebug)
                    Debug.Log("video CallBack_AdReward");
                // The SDK reward callback carries no data, so the reward is reported with an empty
                // type and an amount of 0.
                listener.OnReward(_curShowID, string.Empty, 0);
            };

            _video.CallBack_AdError = delegate (int errorcode, string errormsg)
            {
                if (_isDebug)
                    Debug.Log(string.Format("video CallBack_AdError{0}, {1}", errorcode, errormsg));
                listener.OnError(_curShowID, errorcode + errormsg);
            };

            _video.registCallBack();
        }

        bool isEmpty(string[] arry)
        {
            // A null list and a zero-length list both count as empty.
            return arry == null || arry.Length == 0;
        }
    }
}
