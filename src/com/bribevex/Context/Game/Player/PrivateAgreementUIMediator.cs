using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using strange.extensions.injector;
using UnityEngine;

namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// 隐私协议UI
    /// </summary>
    public class PrivateAgreementUIMediator : PlayerBaseUIMediator
    {
        /// <summary>
        /// View
        /// </summary>
        [Inject]
        public PrivateAgreementUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                {View.Cancel,()=>
                {
                    #if UNITY_EDITO
                    #elif UNITY_ANDROID
                    UnitySingletonPersistent<PlatformDevice>.Instance.QuitApp();
                    #elif UNITY_IOS
                    #endif
                }},
                {View.Sure,()=>
                {
                    ManagerMediator.GameRecord.Role.HaveAgreement = true;
                    ManagerMediator.GameRecord.Save();
                    UISignalManager.CloseUISignal.Dispatch(View.UIName);
                }},
                {View.Tip, () =>
                {
                    Application.OpenURL("http://notice.example/notice/notice.html");
                }}
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
