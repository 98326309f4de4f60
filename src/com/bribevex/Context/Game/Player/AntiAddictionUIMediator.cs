using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using strange.extensions.injector;

namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// 防沉迷UI
    /// </summary>
    public class AntiAddictionUIMediator : PlayerBaseUIMediator
    {
        /// <summary>
        /// View
        /// </summary>
        [Inject]
        public AntiAddictionUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                {View.Sure,()=>
                {
                    UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    
                    #if UNITY_EDITO
                    #elif UNITY_ANDROID
                    UnitySingletonPersistent<PlatformDevice>.Instance.QuitApp();
                    #elif UNITY_IOS
                    #endif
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
