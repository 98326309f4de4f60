// Stand-in for the channel SDK's general manager (com.bribevex.ChannelSDK.AllSDKManager): a release build; reports, store review, vibration, keyboard, logout and the offer wall each log one line.
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.ChannelSDK
{
    public static class AllSDKManager
    {
        public static bool IsDebug => false;

        public static void InitAndroid() => Debug.Log("[ChannelSDK] InitAndroid");

        public static void InitSDK() => Debug.Log("[ChannelSDK] InitSDK");

        public static void Logout() => Debug.Log("[ChannelSDK] Logout");

        /// <summary>Opens the offer wall for the player.</summary>
        public static void OpenIBX(string playerId) => Debug.Log("[ChannelSDK] OpenIBX " + playerId);

        public static void RequestStoreReview() => Debug.Log("[ChannelSDK] RequestStoreReview");

        public static void Vibrate() => Debug.Log("[ChannelSDK] Vibrate");

        /// <summary>Opens the on-screen keyboard for the field with its text; the typed text reaches the field the way a host types it.</summary>
        public static void ShowKeyboard(InputField inputField, string text) => Debug.Log("[ChannelSDK] ShowKeyboard " + (inputField != null ? inputField.name : "") + " " + text);

        // Reports

        public static void DataReport(string key, string value) => Report("DataReport", key, value);

        public static void RewardReport(string key, string value) => Report("RewardReport", key, value);

        public static void FullScreenReport(string key, string value) => Report("FullScreenReport", key, value);

        public static void FullScreenPicReport(string key, string value) => Report("FullScreenPicReport", key, value);

        public static void OpenTaskWallReport(string value) => Report("OpenTaskWallReport", value);

        public static void CloseRedReport() => Report("CloseRedReport");

        public static void UseSkinReport(string value) => Report("UseSkinReport", value);

        public static void UseTableReport(string value) => Report("UseTableReport", value);

        public static void CashOutCheckReport(string value) => Report("CashOutCheckReport", value);

        public static void CashOutSuccessReport(string value) => Report("CashOutSuccessReport", value);

        public static void CashOutFailReport(string value) => Report("CashOutFailReport", value);

        static void Report(string name, params string[] args) => Debug.Log("[ChannelSDK] " + name + (args.Length > 0 ? " " + string.Join(" ", args) : ""));
    }
}
