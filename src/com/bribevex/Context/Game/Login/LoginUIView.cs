/*
 * Login screen view. After it is shown, it marks the shell destroyable, initializes all SDKs and
 * anti-addiction, and shows a download prompt when the configured app version is newer than the
 * local one. When no update is pending and a player id is stored, it also sends a login message.
 * WeiXinLoginEvent passes the WeChat login straight to the SDK layer.
 */
using System;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace com.bribevex.Context.Game.Login
{
    public class LoginUIView : LoginBaseUIView
    {
        [AutoUIInject]
        public EventTriggerListener WeiXinLogin;

        #region Mono events

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            ContextEntranceUtils.CanShellDestory = true;
            //sdk init
            AllSDKManager.InitSDK();
            Singleton<AntiAddictionManager>.Instance.Init();

            //检查是否下载新版
            CheckInstall();
         
            // IsRenewInstall runs again here, logging the versions a second time; the login
            // message goes out only when no update is pending and the player id is non-empty.
            if(!IsRenewInstall() && NewerRedCoinModel.Instance.GetPlayerID() != "")
            {
                NewerRedCoinMessage.Instance.SendLoginMsg();
            }
        }
        //微信登录
        public void WeiXinLoginEvent()
        {
           SDKInteractionManager.weixinLogin();
        }


        void CheckInstall()
        {
            if (IsRenewInstall())
            {
                //应用市场跳
                Singleton<UISignalManager>.Instance.OpenMessageBoxSignal.Dispatch(new OpenMessageBoxCommand.CommandParam(
                    MessageBoxDictType.MessageBox3, delegate
                    {
                        Application.OpenURL(ConfigManager.AppInfoConfig.GetAppDownloadUrl());
                    },content: ConfigManager.AppInfoConfig.GetAppDownloadInfo()));
            }
        }

        private void QuitApp()
        {
            var isForceUpdate = ConfigManager.AppInfoConfig.IsForceUpdate();
            LogManager.LogWarning("close:",isForceUpdate);
            // The app quits only when the config marks the update as forced.
            if (isForceUpdate)
            {
                UnitySingletonPersistent<PlatformDevice>.Instance.QuitApp();
            }
        }

        private bool IsRenewInstall()
        {
            int localVersion = com.bribevex.Common.Version.GetVersionNum();
            int version = ConfigManager.AppInfoConfig.GetAppVersion();
            LogManager.LogWarning(localVersion + "  " + version);
            // Unlike the LoginModel check, debug builds are not excluded, so any older local
            // version triggers the prompt here.
            return (localVersion < version);
        }
        #endregion
    }
}
