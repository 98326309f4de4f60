/*
 * Connects the reward result panel. Its single Ok button closes the panel and then dispatches
 * BallTurnSetGoldSignal. The click signal and action map are registered before base.OnRegister and
 * removed after base.OnRemove.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using System;
using System.Collections.Generic;

namespace com.bribevex.Context.Game.Ball
{
    public class BallGetSomethingSuccessUIMediator : BallBaseUIMediator
    {
        [Inject]
        public BallGetSomethingSuccessUIView View
        {
            get; set;
        }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            // The panel is closed before the gold signal fires. The reward has already been added
            // by the view when it was shown.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Ok,()=>{ UISignalManager.CloseUISignal.Dispatch(View.UIName); SignalManager.ViewSignalManager.BallTurnSetGoldSignal.Dispatch(); } },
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
