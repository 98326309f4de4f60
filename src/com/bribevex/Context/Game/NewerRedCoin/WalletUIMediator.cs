/*
 * Mediator for the wallet window. It sends view clicks to OnClick and forwards the wallet-info and
 * ten-video refresh signals to the view's refresh methods. It maps the close, plan, work, free and
 * video buttons to the view's handlers, then registers the base class. OnRemove takes down the
 * same hookups after the base teardown.
 */
using System;
using System.Collections.Generic;
using com.bribevex.SDK.UI;
using strange.extensions.injector.api;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class WalletUIMediator : NewerRedCoinBaseUIMediator
    {
        [Inject] public WalletUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            SignalManager.ViewSignalManager.RefreshWalletInfoSignal.AddListener(View.RefreshWalletInfo);
            SignalManager.ViewSignalManager.RefreshWalletTenVideoSignal.AddListener(View.RefreshWalletTenVideoInfo);
            // The base class dispatches button presses through this map. It must be filled before
            // base.OnRegister and cleared in OnRemove.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.CloseBtn, () => { View.CloseEvent(); } },
                { View.PlanBtn, View.PlanBtnEvent },
                { View.WorkBtn, View.WorkBtnEvent },
                { View.FreeBtn, View.FreeBtnEvent },
                { View.VideoBtn, View.VideoBtnEvent },
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            // Each listener added in OnRegister is removed here so the signals stop calling a
            // removed view.
            SignalManager.ViewSignalManager.RefreshWalletInfoSignal.RemoveListener(View.RefreshWalletInfo);
            SignalManager.ViewSignalManager.RefreshWalletTenVideoSignal.RemoveListener(View.RefreshWalletTenVideoInfo);
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
