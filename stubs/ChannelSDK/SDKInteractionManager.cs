// Stand-in for the channel SDK's WeChat login (com.bribevex.ChannelSDK.SDKInteractionManager): WeChat grants at once and the native side hands a fresh authorization code to the game's NewerRedCoinMessage.SendWeChatLogin, as UnitySendMessage would.
using System;
using UnityEngine;

namespace com.bribevex.ChannelSDK
{
    public static class SDKInteractionManager
    {
        const string Receiver = "NewerRedCoinMessage";
        const string Method = "SendWeChatLogin";

        public static void weixinLogin()
        {
            Debug.Log("[ChannelSDK] weixinLogin");
            NativeCallback.Later(() =>
            {
                string code = Guid.NewGuid().ToString("N");
                foreach (var behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
                {
                    if (behaviour.GetType().Name != Receiver) continue;
                    behaviour.SendMessage(Method, code);
                    return;
                }
                Debug.LogWarning("[ChannelSDK] weixinLogin: no " + Receiver + " object to receive the code");
            });
        }
    }
}
