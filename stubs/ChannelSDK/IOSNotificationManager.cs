// Stand-in for the channel SDK's iOS local-notification manager (com.bribevex.ChannelSDK.IOSNotificationManager): logs the call.
using UnityEngine;

namespace com.bribevex.ChannelSDK
{
    public static class IOSNotificationManager
    {
        public static void ResetNotification() => Debug.Log("[ChannelSDK] ResetNotification");
    }
}
