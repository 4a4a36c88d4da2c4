/*
 * Demonstrates the singleton video ad alongside banner and interstitial objects in a Unity scene.
 * Start enables debug mode, initializes the SDK, creates the three ad objects, attaches logging
 * delegates to the video ad and registers them. OnGUI then draws six buttons that load or show
 * each ad type. The ad objects live in static fields, so every instance of this component shares
 * them.
 */
using UnityEngine;

public class ObsoleteDemo : MonoBehaviour
{
    private static HippoVideoAd video;
    private static HippoBannerAd bannerAd;
    private static HippoInterstitialAd interstitialAd;

    private bool isUpdate = false;


    void Start()
    {

        HippoSdk.debugMode();
        HippoSdk.init("YOUR_APP_KEY", "YOUR_APP_SECRET", HippoSdk.CHANNEL_GOOGLEPLAY);
        video = HippoVideoAd.getInstance("test_reward");
        bannerAd = new HippoBannerAd("test_banner");
        interstitialAd = new HippoInterstitialAd("test_interest");

        // These delegates must be set before registCallBack below, which reads them once;
        // CallBack_AdStart and CallBack_AdShow are never assigned here and stay null.
        video.CallBack_AdLoad = delegate ()
        {
            Debug.Log("hippo_sdk : adload");
        };

        video.CallBack_AdError = delegate (int errorcode, string errormsg)
        {
            Debug.Log("hippo_sdk : ad1error");
        };


        video.CallBack_AdReward = delegate ()
        {
            Debug.Log("hippo_sdk : adreward");
        };


        video.CallBack_AdClick = delegate ()
        {
            Debug.Log("hippo_sdk : adclick");
        };

        video.CallBack_AdClose = delegate ()
        {
            Debug.Log("hippo_sdk : adclose");
        };
        video.registCallBack();






    }



    void Update()
    {
        if (isUpdate)
        {

        }

    }

    void OnGUI()
    {
        // Every button, including the banner and interstitial ones, is gated on video being
        // non-null, so none of them acts until Start has run. The buttons are stacked at 200-pixel
        // steps from y=100, each 150 high, leaving a 50-pixel gap.
        if (GUI.Button(new Rect(100, 100, 400, 150), "loadBanner") && video != null)
        {
            bannerAd.loadAd();
        }
        if (GUI.Button(new Rect(100, 300, 400, 150), "showBanner") && video != null)
        {
            bannerAd.showAd();
        }
        if (GUI.Button(new Rect(100, 500, 400, 150), "loadInterstitial") && video != null)
        {
            interstitialAd.loadAd();
        }
        if (GUI.Button(new Rect(100, 700, 400, 150), "showInterstitial") && video != null)
        {
            interstitialAd.showAd();
        }
        if (GUI.Button(new Rect(100, 900, 400, 150), "loadVideo") && video != null)
        {
            video.loadAd();
        }
        if (GUI.Button(new Rect(100, 1100, 400, 150), "showVideo") && video != null)
        {
            video.showAd();
        }

    }
}
