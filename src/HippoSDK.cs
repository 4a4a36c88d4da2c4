/*
 * Callback signatures for interstitial, banner and video ad events: loaded, show, click, close,
 * start, reward and error. None take arguments except the three error callbacks, which receive an
 * integer code and a message string.
 */
using UnityEngine;

public delegate void HippoInterstitialAdLoaded();
public delegate void HippoInterstitialAdError(int errorcode, string errormsg);
public delegate void HippoInterstitialAdClose();
public delegate void HippoInterstitialAdShow();
public delegate void HippoInterstitialAdClick();

/// <summary>
/// Banner callbacks have no close event, unlike the interstitial and video sets.
/// </summary>
public delegate void HippoBannerAdLoaded();
public delegate void HippoBannerAdError(int errorcode, string errormsg);
public delegate void HippoBannerAdClick();
public delegate void HippoBannerAdShow();

public delegate void HippoVideoAdLoaded();
public delegate void HippoVideoAdShow();
public delegate void HippoVideoAdStart();
public delegate void HippoVideoAdClick();
public delegate void HippoVideoAdClose();
public delegate void HippoVideoAdError(int errorcode, string errormsg);
public delegate void HippoVideoAdReward();
