/*
 * Defines the ad-SDK interface that AdManager drives: Init with an AdArgs, then load and show
 * calls for each ad kind, each taking a placement ID. The base methods only log when debug is on,
 * and overrides call base first to keep that logging. SetDebug only stores the flag, so whether
 * Init logs depends on which of the two runs first.
 */
using UnityEngine;

namespace jalvoLia
{
	public class AdBase
	{
		protected bool _isDebug;
		public AdBase()
		{

		}
		public virtual void Init(AdArgs args)
		{
			if (_isDebug)
			{
				Debug.Log("HippoSdk 初始化");
			}
		}
		public virtual void LoadBanner(string id)
		{
			if (_isDebug)
			{
				Debug.Log("LoadBanner-----------------------:" + id);
			}
		}
		public virtual void LoadInterstitial(string id)
		{
			if (_isDebug)
			{
				Debug.Log("LoadInterstitial-----------------------:" + id);
			}
		}
		public virtual void LoadVideo(string id)
		{
			if (_isDebug)
			{
				Debug.Log("LoadVideo-----------------------:" + id);
			}
		}
		public virtual void ShowBanner(string id)
		{
			if (_isDebug)
			{
				Debug.Log("ShowBanner---------------------------:" + id);
			}
		}
		public virtual void ShowInterstitial(string id)
		{
			if (_isDebug)
			{
				Debug.Log("ShowInterstitial---------------------------:" + id);
			}
		}
		public virtual void ShowVideo(string id)
		{
			if (_isDebug)
			{
				Debug.Log("ShowVideo---------------------------:" + id);
			}
		}
		public virtual void SetDebug(bool isDebug)
		{
			_isDebug = isDebug;
		}
	}
}
