// Stand-in for the ad SDK's C# side: the SDK type constants GameManager passes to
// AdManager.CreateSDK.
public static class GdtSdkConstDefine
{
    public static class SdkType
    {
        /// <summary>
        /// Equal to AdManager.TYPE_HIPPO_ANDROID, so CreateSDK builds the HippoSdkAndroid backend.
        /// </summary>
        public const int TencentGDT = jalvoLia.AdManager.TYPE_HIPPO_ANDROID;
    }
}
