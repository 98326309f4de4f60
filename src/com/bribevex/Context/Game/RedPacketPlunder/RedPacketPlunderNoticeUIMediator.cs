/*
 * Handles the notice panel's buttons. Quit only closes the panel. GoTo opens the main plunder
 * screen on tab 1, the robbed list, and then closes the notice.
 */
namespace com.bribevex.Context.Game.RedPacketPlunder
{
    using com.bribevex.Common;
    using com.bribevex.Context.UI;
    using static com.bribevex.Context.UI.OpenUICommand;
    using com.bribevex.SDK.UI;
    using strange.extensions.mediation.impl;
    using System;
    using System.Collections.Generic;

    public class RedPacketPlunderNoticeUIMediator : RedPacketPlunderBaseUIMediator
    {
        [Inject]
        public RedPacketPlunderNoticeUIView View { get; set; }

        public override void OnRegister()
        {
            this.View.OnClickSignal.AddListener(new Action<EventTriggerListener>(this.OnClick));
            Dictionary<EventTriggerListener, Action> viewActions = new Dictionary<EventTriggerListener, Action>();
            viewActions.Add(this.View.Quit, () => base.UISignalManager.CloseUISignal.Dispatch(this.View.UIName));
            viewActions.Add(this.View.Btn_GoTo, delegate {
                // The main screen is opened only if it is not already active, so no second copy is
                // created. An open main screen keeps its current tab.
                if (!Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.RedPacketPlunderMain))
                {
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam { 
                        UIName = UIDefine.Name.RedPacketPlunderMain,
                        ShowParams = new object[] { 1 }
                    });
                }
                // The notice closes whether or not the main screen had to be opened.
                base.UISignalManager.CloseUISignal.Dispatch(this.View.UIName);
            });
            base.ViewEventTriggerActions = viewActions;
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            this.View.OnClickSignal.RemoveListener(new Action<EventTriggerListener>(this.OnClick));
            base.ViewEventTriggerActions = null;
        }
    }
}
