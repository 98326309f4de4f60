// Stand-in for the channel SDK's Google namespace (com.bribevex.ChannelSDK.Google), which the files name only in a using line: a marker type so the namespace exists.
namespace com.bribevex.ChannelSDK.Google
{
    public static class NamespaceMarker
    {
    }
}
