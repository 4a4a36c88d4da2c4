// Stand-in for the ad SDK's C# side: the SDK-wide calls (init, debug mode), forwarded to the Java
// class com.jaguar.ads.HippoAdSdk.
using UnityEngine;

public static class HippoSdk
{
    public const string CHANNEL_GOOGLEPLAY = "googleplay";

    private const string JavaClass = "com.jaguar.ads.HippoAdSdk";

    /// <summary>
    /// Turns on the SDK's debug logging for the rest of the process.
    /// </summary>
    public static void debugMode()
    {
        new AndroidJavaClass(JavaClass).CallStatic("debugMode");
    }

    /// <summary>
    /// Starts the SDK with the app's key, secret and distribution channel. No result comes back;
    /// ad loads made before a successful init fail through their error callbacks.
    /// </summary>
    public static void init(string appKey, string appSecret, string channel)
    {
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer")
            .GetStatic<AndroidJavaObject>("currentActivity");
        new AndroidJavaClass(JavaClass).CallStatic("init", activity, appKey, appSecret, channel);
    }
}
