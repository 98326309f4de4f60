/*
 * Mediator for the work window. It sends view clicks to OnClick, forwards the work refresh and
 * reward-effect signals to the view, and maps the close button to the view's close action before
 * the base class is registered. OnRemove takes down each of these after the base teardown.
 */
using System;
using System.Collections.Generic;
using com.bribevex.SDK.UI;
using strange.extensions.injector.api;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class WorkUIMediator : NewerRedCoinBaseUIMediator
    {
        [Inject] public WorkUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            SignalManager.ViewSignalManager.RefreshWorkViewSignal.AddListener(View.RefreshWork);
            SignalManager.ViewSignalManager.WorkRewardEffectSignal.AddListener(View.RewardEffect);

            // The base class dispatches button presses through this map, so it is set before
            // base.OnRegister.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.CloseBtn, () => { View.CloseEvent(); } },
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            // The base teardown runs first, then each listener added in OnRegister is removed so
            // no signal reaches a removed view.
            base.OnRemove();
            SignalManager.ViewSignalManager.RefreshWorkViewSignal.RemoveListener(View.RefreshWork);
            SignalManager.ViewSignalManager.WorkRewardEffectSignal.RemoveListener(View.RewardEffect);
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
