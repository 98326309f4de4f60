/*
 * Mediator for the plan window, hooking its view to outside signals. On register it sends view
 * clicks to OnClick, forwards the plan refresh and reward-effect signals to the view, and maps the
 * close button to the view's close action before the base class is registered. OnRemove undoes
 * these same hookups.
 */
using System;
using System.Collections.Generic;
using com.bribevex.SDK.UI;
using strange.extensions.injector.api;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class PlanUIMediator : NewerRedCoinBaseUIMediator
    {
        [Inject] public PlanUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            SignalManager.ViewSignalManager.RefreshPlanViewSignal.AddListener(View.RefreshPlan);
            SignalManager.ViewSignalManager.PlanRewardEffectSignal.AddListener(View.RewardEffect);
            // The base class uses this button-to-action map, so it is filled in before
            // base.OnRegister runs.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.CloseBtn, () => { View.CloseEvent(); } }
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            // Teardown calls the base first and then removes each listener that OnRegister added,
            // so the signals no longer reach a removed view.
            base.OnRemove();
            SignalManager.ViewSignalManager.RefreshPlanViewSignal.RemoveListener(View.RefreshPlan);
            SignalManager.ViewSignalManager.PlanRewardEffectSignal.RemoveListener(View.RewardEffect);
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
