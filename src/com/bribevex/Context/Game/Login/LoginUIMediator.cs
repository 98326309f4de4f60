/*
 * Wires the login view to its events. On register it listens to the view's click signal and maps
 * the WeiXinLogin trigger to the view's WeChat login call. On remove it detaches the listener and
 * drops the trigger map.
 */
using System;
using System.Collections.Generic;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using UnityEngine;

namespace com.bribevex.Context.Game.Login
{
    public class LoginUIMediator : LoginBaseUIMediator
    {
        public const string Platform_QQ = "1";
        public const string Platform_WX = "2";

        [Inject]
        public LoginUIView View { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.WeiXinLogin, delegate{ View.WeiXinLoginEvent();} },
            };
        }
        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            // Setting the map to null drops the delegate that captured View.
            ViewEventTriggerActions = null;
        }
    }
}
