/*
 * Adapts the static Simpleton wrapper to AdBase. Init copies the three listeners, starts the SDK
 * with an init listener that only logs, points four static callbacks at this instance and passes
 * each full ID list to the SDK. The show methods forward their id, and the load methods only log.
 * Incoming callbacks name the ad kind with a string compared against INTER and VIDEO, and any
 * other value is treated as a banner.
 */
using UnityEngine;

namespace jalvoLia
{
	public class HippoSdkAndroidSimpleton : AdBase
	{
		/// <summary>
		/// Ad-kind strings that the callbacks receive. The switches below compare them by exact,
		/// case-sensitive match.
		/// </summary>
		const string INTER = "interest";
		const string VIDEO = "reward";

		private AdEventListen _bannerEvent;
		private AdEventListen _interEvent;
		private AdEventListen _videoEvent;

		public HippoSdkAndroidSimpleton()
		{
		}

		public override void Init(AdArgs args)
		{
			base.Init(args);
			// Copied at Init, so listeners replaced in AdArgs later are not seen.
			_bannerEvent = args.BannerEvent;
			_interEvent = args.InterstitialEvent;
			_videoEvent = args.VideoEvent;
			Simpleton.HippoSDKInitListenerProxy proxy = new Simpleton.HippoSDKInitListenerProxy();
			proxy.initSucess = HippoSDKInitSucess;
			proxy.initError = HippoSDKInitError;
			Simpleton.init(args.Appkey, args.Appsecret, proxy);
			// These are static fields, so a later Init on another instance redirects all callbacks
			// to that instance.
			Simpleton.callback_adload = OnLoaded;
			Simpleton.callback_reward = OnRewarded;
			Simpleton.callback_error = OnError;
			Simpleton.callback_closed = OnClosed;
			Simpleton.registCallBack();
			if (!isEmpty(args.BannerIDs))
			{
				// Unlike HippoSdkAndroid, the whole array is passed, so any listed ID can later be
				// shown by name.
				Simpleton.initBannerAd(args.BannerIDs);
			}
			if (!isEmpty(args.InterstitialIDs))
			{
				Simpleton.initInterstitialAd(args.InterstitialIDs);
			}
			if (!isEmpty(args.VideoIDs))
			{
				Simpleton.initRewardedVideoAd(args.VideoIDs);
			}
		}

		public override void SetDebug(bool isDebug)
		{
			base.SetDebug(isDebug);
			if (_isDebug)
			{
				Simpleton.logMode();
			}
		}

		/// <summary>
		/// These overrides add nothing beyond the base logging.
		/// </summary>
		public override void LoadBanner(string id)
		{
			base.LoadBanner(id);
		}

		public override void LoadInterstitial(string id)
		{
			base.LoadInterstitial(id);
		}

		public override void LoadVideo(string id)
		{
			base.LoadVideo(id);
		}

		public override void ShowBanner(string id)
		{
			base.ShowBanner(id);
			Simpleton.showBannerAd(id);
		}

		public override void ShowInterstitial(string id)
		{
			base.ShowInterstitial(id);
			Simpleton.showInterstitialAd(id);
		}

		public override void ShowVideo(string id)
		{
			base.ShowVideo(id);
			Simpleton.showVideoAd(id);
		}

		public void HippoSDKInitSucess()
		{
			Simpleton.AndroidLogE("HippoSDK初始化成功-----HippoSDKInitSucess");
		}

		public void HippoSDKInitError(string errorMessage)
		{
			Simpleton.AndroidLogE("HippoSDK初始化失败-----errorMessage=" + errorMessage);
		}

		/// <summary>
		/// unity回调此方法
		/// </summary>
		/// <param name="adType">广告类型<see cref="Simpleton.AD_TYPE_INTERSTITIAL"/><see cref="Simpleton.AD_TYPE_BANNER"/><see cref="Simpleton.AD_TYPE_VIDEO"/></param>
		/// <param name="hippoPlacementId">Hippo的广告位id</param>
		public void OnLoaded(string adType, string hippoPlacementId)
		{
			if (_isDebug)
			{
				Simpleton.AndroidLogE("-------unity回调adloaded---------" + adType + "---" + hippoPlacementId);
				Debug.Log("hippo_sdk : adloaded|" + adType + "|" + hippoPlacementId);
			}
			// Any adType other than the two constants, including null, goes to the banner
			// listener.
			switch (adType)
			{
				case INTER:
					_interEvent.OnLoad(hippoPlacementId);
					break;
				case VIDEO:
					_videoEvent.OnLoad(hippoPlacementId);
					break;
				default:
					_bannerEvent.OnLoad(hippoPlacementId);
					break;
			}
		}

		/// <summary>
		/// unity回调此方法
		/// </summary>
		/// <param name="hippoPlacementId">Hippo的广告位id</param>
		public void OnRewarded(string hippoPlacementId)
        {
			if (_isDebug)
			{
				Simpleton.AndroidLogE("-------unity回调adRewarded---------" + hippoPlacementId);
				Debug.Log("hippo_sdk : adRewarded|" + hippoPlacementId);
			}
			// The callback supplies only the placement ID, so the type is always "video" and the
			// amount is 0.
			_videoEvent.OnReward(hippoPlacementId, "video", 0);
        }

		/// <summary>
		/// unity回调此方法
		/// </summary>
		/// <param name="adType">广告类型<see cref="Simpleton.AD_TYPE_INTERSTITIAL"/><see cref="Simpleton.AD_TYPE_BANNER"/><see cref="Simpleton.AD_TYPE_VIDEO"/></param>
		/// <param name="errorMessage">错误原因</param>
		public void OnError(string adType, string errorMessage)
		{
			if (_isDebug)
			{
				Simpleton.AndroidLogE("-------unity回调adError---------adType==" + adType + "---" + errorMessage);
				Debug.Log("hippo_sdk : adRewarded|" + errorMessage);
			}
			switch (adType)
			{
				case INTER:
					// The error callback carries no placement ID, so the message is passed as both
					// the ID and the message arguments.
					_interEvent.OnError(errorMessage, errorMessage);
					break;
				case VIDEO:
					_videoEvent.OnError(errorMessage, errorMessage);
					break;
				default:
					_bannerEvent.OnError(errorMessage, errorMessage);
					break;
			}
		}

		/// <summary>
		/// unity回调此方法
		/// </summary>
		/// <param name="adType">广告类型<see cref="Simpleton.AD_TYPE_INTERSTITIAL"/><see cref="Simpleton.AD_TYPE_BANNER"/><see cref="Simpleton.AD_TYPE_VIDEO"/></param>
		/// <param name="hippoPlacementId">Hippo的广告位id</param>
		public void OnClosed(string adType, string hippoPlacementId)
		{
			if (_isDebug)
			{
				Simpleton.AndroidLogE("-------unity回调adClosed------adType==" + adType + "---" + hippoPlacementId);
				Debug.Log("hippo_sdk : adRewarded|" + hippoPlacementId);
			}
			switch (adType)
			{
				case INTER:
					_interEvent.OnClose(hippoPlacementId);
					break;
				case VIDEO:
					_videoEvent.OnClose(hippoPlacementId);
					break;
				default:
					_bannerEvent.OnClose(hippoPlacementId);
					break;
			}
		}

		bool isEmpty(string[] arry)
		{
			return arry == null || arry.Length == 0;
		}
	}
}
