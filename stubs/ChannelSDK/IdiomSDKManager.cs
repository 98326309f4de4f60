// Stand-in for the channel SDK's ad manager (com.bribevex.ChannelSDK.IdiomSDKManager): ads are always available, a rewarded video is watched at once, interstitials close at once.
using System;
using UnityEngine;

namespace com.bribevex.ChannelSDK
{
    public static class IdiomSDKManager
    {
        /// <summary>The stand-in's cash-out limit in yuan (the channel decides it on a device); equal to RedPacketManager's own default.</summary>
        const int StandInRedValue = 30;

        /// <summary>Whether a native ad is on screen; the callers set and clear it themselves.</summary>
        public static bool isShowNative;

        // Rewarded video

        public static bool isVideoReady(bool isReport = false) => true;

        public static void reloadVideo() => Debug.Log("[ChannelSDK] reloadVideo");

        /// <summary>Plays a rewarded video: it is watched to the end, so the SDK reports the reward (when a report key is given) and calls <paramref name="success"/> back, as the native side would, after this call returns.</summary>
        public static void ShowVideo(Action success, Action fail, string key = "", string value = "")
        {
            Debug.Log("[ChannelSDK] ShowVideo " + key + " " + value);
            NativeCallback.Later(() =>
            {
                if (!string.IsNullOrEmpty(key)) AllSDKManager.RewardReport(key, value);
                success?.Invoke();
            });
        }

        // Interstitial ads

        public static bool readyInterstitialAd() => true;

        public static void loadInterstitialAd(Action loaded = null)
        {
            Debug.Log("[ChannelSDK] loadInterstitialAd");
            NativeCallback.Later(loaded);
        }

        /// <summary>Shows an interstitial ad; it is closed at once and <paramref name="closed"/> is called back after this call returns.</summary>
        public static void showInterstitialAd(Action closed)
        {
            Debug.Log("[ChannelSDK] showInterstitialAd");
            NativeCallback.Later(closed);
        }

        public static void showInterstitialAdNow() => Debug.Log("[ChannelSDK] showInterstitialAdNow");

        public static void showInterstitialAdClose(Action closed)
        {
            Debug.Log("[ChannelSDK] showInterstitialAdClose");
            NativeCallback.Later(closed);
        }

        public static bool readyInterstitialPicAd() => true;

        public static void loadInterstitialPicAd(Action loaded)
        {
            Debug.Log("[ChannelSDK] loadInterstitialPicAd");
            NativeCallback.Later(loaded);
        }

        public static void showInterstitialPicAd(Action closed)
        {
            Debug.Log("[ChannelSDK] showInterstitialPicAd");
            NativeCallback.Later(closed);
        }

        // Native ads

        public static bool readyNative() => true;

        public static void loadNative(Action loaded = null)
        {
            Debug.Log("[ChannelSDK] loadNative");
            NativeCallback.Later(loaded);
        }

        public static void showNative(int posy) => Debug.Log("[ChannelSDK] showNative " + posy);

        public static void cleanNative() => Debug.Log("[ChannelSDK] cleanNative");

        // Banner ads

        public static bool readyBannerAd() => true;

        public static void loadBannerAd() => Debug.Log("[ChannelSDK] loadBannerAd");

        public static void reshowBannerAd() => Debug.Log("[ChannelSDK] reshowBannerAd");

        public static void showBannerAdRect() => Debug.Log("[ChannelSDK] showBannerAdRect");

        public static void removeBannerAd() => Debug.Log("[ChannelSDK] removeBannerAd");

        // Queries

        /// <summary>Whether no kind of ad is available: false, ads are available.</summary>
        public static bool IsAllNotHave() => false;

        /// <summary>The cash-out limit (yuan) that the red-packet panel shows: the stand-in's fixed <see cref="StandInRedValue"/>.</summary>
        public static int GetRedValue() => StandInRedValue;
    }
}
