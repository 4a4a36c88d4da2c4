/*
 * A singleton facade over the ad SDK wrappers. InitSdk fills an AdArgs with credentials. The InitX
 * calls store the placement IDs and register an AdAction for each ID. CreateSDK then builds a
 * wrapper from that AdArgs. Load and show calls pass through to the wrapper unless isTest is set,
 * and IsLoad reports readiness for each ID from the registered AdAction.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace jalvoLia
{
	public class AdManager : Singleton<AdManager>
	{
		/// <summary>
		///  HippoSdk Android
		/// </summary>
		public const int TYPE_HIPPO_ANDROID = 0;
		/// <summary>
		/// HippoSdk IOS
		/// </summary>
		public const int TYPE_HIPPO_IOS = 1;
		/// <summary>
		/// Simpleton.HippoSdk Android
		/// </summary>
		public const int TYPE_HIPPO_ANDROID_SIMPLETON = 2;

		/// <summary>
		/// Read only in CreateSDK, so changing it afterwards does not reach the wrapper.
		/// </summary>
		public bool isDebug;
		// 测试模式开启后，所有广告无法显示
		public bool isTest;

		private AdBase _advertisement;
		private AdArgs _adArgs;
        /// <summary>
        /// Maps placement IDs to AdActions. All IDs passed in one InitX call share a single
        /// instance.
        /// </summary>
        private Dictionary<string, AdAction> _AdAction;

		private AdManager()
		{
            _AdAction = new Dictionary<string, AdAction>();
            
        }

		/// <summary>
		/// 第一步调用该函数，传入ID信息
		/// </summary>
		public void InitSdk(string appKey, string appSecret, string appChannel, string umKey)
		{
			// Reuses an existing AdArgs, so calling InitSdk again keeps the IDs and listeners
			// stored so far.
			if (_adArgs == null)
			{
				_adArgs = new AdArgs();
			}
			_adArgs.Appkey = appKey;
			_adArgs.Appsecret = appSecret;
			_adArgs.Appchannel = appChannel;
			_adArgs.UMKey = umKey;
		}

		/// <summary>
		/// 第二步调用该函数，传入广告类型和对应的ID信息
		/// </summary>
		public void InitBanner<T>(string[] ids) where T:AdAction,new()
		{
            if (_adArgs != null)
            {
                _adArgs.BannerIDs = ids;
                // Replaces the default listener with the new AdAction's Adevent. This must happen
                // before CreateSDK, because the wrappers capture or copy the listeners inside
                // Init.
                _adArgs.BannerEvent = CreateAdAction<T>(ids).Adevent;
            }
            else
            {
                Debug.LogError("AdArgs参数为空,请先执行InitSdkID");
            }
		}

		/// <summary>
		/// 第二步调用该函数，传入广告类型和对应的ID信息
		/// </summary>
		public void InitInterstitial<T>(string[] ids) where T : AdAction, new()
		{
            if (_adArgs != null)
            {
                _adArgs.InterstitialIDs = ids;
                _adArgs.InterstitialEvent = CreateAdAction<T>(ids).Adevent;
            }
            else
            {
                Debug.LogError("AdArgs参数为空,请先执行InitSdkID");
            }
		}

		/// <summary>
		/// 第二步调用该函数，传入广告类型和对应的ID信息
		/// </summary>
		public void InitVideo<T>(string[] ids) where T : AdAction, new()
		{
            if (_adArgs != null)
            {
                _adArgs.VideoIDs = ids;
                _adArgs.VideoEvent = CreateAdAction<T>(ids).Adevent;
            }
            else
            {
                Debug.LogError("AdArgs参数为空,请先执行InitSdkID");
            }
		}

		/// <summary>
		/// 第三步调用该函数，根据类型创建广告SDK
		/// </summary>
		public void CreateSDK(int type)
		{
			// Only the two Android cases assign _advertisement. TYPE_HIPPO_IOS and unknown values
			// leave it as it was (null on a first call), and the load and show methods below need
			// an assigned wrapper.
			switch (type)
			{
				case TYPE_HIPPO_ANDROID:
					_advertisement = new HippoSdkAndroid();
					// Init runs before SetDebug here, so the base Init log never prints on this
					// path. The Simpleton case below runs them in the opposite order.
					_advertisement.Init(_adArgs);
					_advertisement.SetDebug(isDebug);
					break;
				case TYPE_HIPPO_ANDROID_SIMPLETON:
					_advertisement = new HippoSdkAndroidSimpleton();
					_advertisement.SetDebug(isDebug);
					_advertisement.Init(_adArgs);
					break;
				case TYPE_HIPPO_IOS:
					break;
			}
		}

		#region 功能接口
		public void LoadBanner(string id)
        {
            if (!isTest)
            {
                _advertisement.LoadBanner(id);
            }
            
        }
        public void ShowBanner(string id)
        {
            if (!isTest)
            {
                _advertisement.ShowBanner(id);
            }
        }
        public void LoadInterstitial(string id)
        {
            if (!isTest)
            {
                _advertisement.LoadInterstitial(id);
            }
        }

        public void ShowInterstitial(string id, Action onComplete = null)
        {
            if (!isTest)
            {
                // The callback is stored on the AdAction before showing. IDs that no InitX call
                // registered are ignored.
                OnComplete(id, onComplete);
                _advertisement.ShowInterstitial(id);
            }
            else if (onComplete != null)
            {
                onComplete();
            }
        }

        public void LoadVideo(string id)
        {
            if (!isTest)
            {
                _advertisement.LoadVideo(id);
            }
        }

        public void ShowVideo(string id, Action onComplete=null)
        {
            if (!isTest)
            {
                OnComplete(id, onComplete);
                _advertisement.ShowVideo(id);
            }
            else if(onComplete != null)
            {
                onComplete();
            }
        }
        #endregion

        /// <summary>
        /// Creates one T and registers it under every ID. A duplicate ID keeps its first AdAction
        /// and only logs an error. Example: InitBanner with {"a","b"} maps both keys to one
        /// instance. A later InitVideo with {"a"} leaves "a" bound to the banner's AdAction, while
        /// the video listener comes from the new instance. ids must not be null.
        /// </summary>
        AdAction CreateAdAction<T>(string[] ids) where T : AdAction,new()
        {
            T t = new T();
            for (int i = 0; i < ids.Length; i++)
            {
                if (!_AdAction.ContainsKey(ids[i]))
                {
                    _AdAction.Add(ids[i], t);
                }
                else
                {
                    Debug.LogError("CreateAdAction is contain:" + ids[i]);
                }
            }
            return t;
        }

        public bool IsLoad(string id)
        {


            // Test mode reports every ID as ready, and the matching show call is then skipped
            // anyway.
            if (isTest)
                return true;

            if (_AdAction.ContainsKey(id))
            {
                return _AdAction[id].isLoade;
            }
            else
            {
                Debug.LogError("IsLoad is not contain:" + id);
                return false;
            }
        }

        //设置回调
        public void OnComplete(string id,Action callback)
        {
            // A later call replaces any earlier callback stored for this ID.
            if (_AdAction.ContainsKey(id))
            {
                _AdAction[id].onComplete = null;
                _AdAction[id].onComplete = callback;
            }
        }




    }
}
