// Stand-in for the channel SDK's iOS manager (com.bribevex.ChannelSDK.AllIOSSDKManager): a release build.
namespace com.bribevex.ChannelSDK
{
    public static class AllIOSSDKManager
    {
        public static bool IsDebug => false;
    }
}
