/*
 * Demonstrates the static Simpleton facade in a Unity scene. Start turns on Java logging, starts
 * SDK initialization with an init listener, assigns and registers the four ad callbacks, and then
 * registers the placement IDs for each ad type. OnGUI draws four buttons that show or hide the
 * banner, show the interstitial or show the rewarded video, each using the first ID of its array.
 * Every callback method here only logs, both through the Java logger and Unity's console.
 */
using System;
using UnityEngine;

public class SimpletonDemo : MonoBehaviour
{

    /// <summary>
    /// Each array is passed whole to the matching init method, and OnGUI reads element 0, so each
    /// array needs at least one entry.
    /// </summary>
    String[] bannerIds = new String[] { "YOUR_BANNER_PLACEMENT_ID"  };
    String[] interIds = new String       []{ "YOUR_INTERSTITIAL_PLACEMENT_ID" };
    String[] videoIds = new String       []{ "YOUR_REWARDED_VIDEO_PLACEMENT_ID"  };


    public void adLoaded(String adType, String hippoPlacementId)
    {
        Simpleton.AndroidLogE("-------unity回调adloaded---------" + adType + "---" + hippoPlacementId);
        Debug.Log("hippo_sdk : adloaded|" + adType + "|" + hippoPlacementId);
    }
    public void adRewarded(String hippoPlacementId)
    {
        Simpleton.AndroidLogE("-------unity回调adRewarded---------" + hippoPlacementId);
        Debug.Log("hippo_sdk : adRewarded|" + hippoPlacementId);
    }
    public void adError(String adType, String errorMessage)
    {
        Simpleton.AndroidLogE("-------unity回调adError---------adType==" + adType + "---" + errorMessage);
        Debug.Log("hippo_sdk : adError|" + errorMessage);
    }
    public void adClosed(String adType, String hippoPlacementId)
    {
        Simpleton.AndroidLogE("-------unity回调adClosed------adType==" + adType + "---" + hippoPlacementId);
        Debug.Log("hippo_sdk : adClosed|" + hippoPlacementId);
    }







    public void HippoSDKInitSucess()
    {

        Simpleton.AndroidLogE("HippoSDK初始化成功-----HippoSDKInitSucess");
    }
    public void HippoSDKInitError(String errorMessage)
    {
        Simpleton.AndroidLogE("HippoSDK初始化失败-----errorMessage=" + errorMessage);
    }



    void Start()
    {
        Simpleton.logMode();





        //初始化
        Simpleton.HippoSDKInitListenerProxy initListener = new Simpleton.HippoSDKInitListenerProxy();
        initListener.initSucess = HippoSDKInitSucess;
        initListener.initError = HippoSDKInitError;
        // Initialization is only started here; the rest of Start continues at once without waiting
        // for HippoSDKInitSucess.
        Simpleton.init("YOUR_APP_KEY", "YOUR_APP_SECRET", initListener);


        // Assigned before registCallBack on the following step, because the proxy takes the field
        // values at registration.
        Simpleton.callback_adload = new Simpleton.HippoAdLoaded(adLoaded);
        Simpleton.callback_reward = new Simpleton.HippoRewarded(adRewarded);
        Simpleton.callback_error = new Simpleton.HippoAdError(adError);
        Simpleton.callback_closed = new Simpleton.HippoAdClosed(adClosed);


        Simpleton.registCallBack();
        // Placement IDs are registered after the listener, so their load results can reach the
        // callbacks above.
        Simpleton.initBannerAd(bannerIds);
        Simpleton.initInterstitialAd(interIds);
        Simpleton.initRewardedVideoAd(videoIds);




    }






    void OnGUI()
    {



        // Shows are requested without first checking IsLoadedAd, so what happens when no ad is
        // ready is left to the Java side; each press returns immediately after posting to the UI
        // thread.
        if (GUI.Button(new Rect(100, 300, 400, 150), "showBanner"))
        {
            Simpleton.showBannerAd(bannerIds[0]);
        }
        if (GUI.Button(new Rect(100, 700, 400, 150), "hideBanner"))
        {
            Simpleton.hideBannerAd(bannerIds[0]);
        }
        if (GUI.Button(new Rect(100, 1100, 400, 150), "showInterstitial"))
        {
            Simpleton.AndroidLogE("-------点击展示插屏广告按钮---------");
            Simpleton.showInterstitialAd(interIds[0]);
        }
        if (GUI.Button(new Rect(100, 1500, 400, 150), "showVideo"))
        {
            Simpleton.showVideoAd(videoIds[0]);
        }
    }



}
