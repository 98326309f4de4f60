using System;
using System.Collections.Generic;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using strange.extensions.injector;
using UnityEngine;

namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// 实名认证UI
    /// </summary>
    public class RealNameAuthenticationUIMediator : PlayerBaseUIMediator
    {
        /// <summary>
        /// View
        /// </summary>
        [Inject]
        public RealNameAuthenticationUIView View { get; set; }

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
                    if (AntiAddictionManager.Instance.IsAntiAddictionState && 
                        !AntiAddictionManager.Instance.IsFirstPopupRealnameAuthentication)
                    {
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                        UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                        {
                            UIName = UIDefine.Name.AntiAddiction
                        });
                    }
                    else
                    {
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }

                    AntiAddictionManager.Instance.IsFirstPopupRealnameAuthentication = false;
                }},
                {View.Sure,()=>
                {
                    if (string.IsNullOrEmpty(View.NameInputField.text))
                    {
                        //名字为空
                        UISignalManager.ShowPromptSignal.Dispatch("请输入姓名！");
                        return;
                    }
                    
                    if (View.IDNumberInputField.text.Length != 18)
                    {
                        //身份证无效
                        UISignalManager.ShowPromptSignal.Dispatch("请输入有效的身份证号！");
                        return;
                    }
                    
                    AntiAddictionManager.Instance.RealNameAuthentication(View.NameInputField.text, 
                        View.IDNumberInputField.text, isOk =>
                        {
                            if (isOk)
                            {
                                UISignalManager.CloseUISignal.Dispatch(View.UIName);
                                AntiAddictionManager.Instance.Start(true);
                            }
                        });
                }},
                {
                    View.NameClick, () =>
                    {
                        string txt;
                        if (string.IsNullOrEmpty(View.NameInputField.text)) txt = "";
                        else txt = View.NameInputField.text;
                        AllSDKManager.ShowKeyboard(View.NameInputField,txt);
                    }
                },
                {
                    View.NumberClick, () =>
                    {
                        string txt;
                        if (string.IsNullOrEmpty(View.IDNumberInputField.text)) txt = "";
                        else txt = View.IDNumberInputField.text;
                        AllSDKManager.ShowKeyboard(View.IDNumberInputField,txt);
                    }
                }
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
