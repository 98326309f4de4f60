/*
 * Hooks the reward-result panel's Ok button: pressing it closes the panel and then broadcasts
 * BallTurnSetGoldSignal. The click listener and action map are removed again in OnRemove.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickGetSomethingSuccessUIMediator : BrickBaseUIMediator
    {
        [Inject]
        public BrickGetSomethingSuccessUIView View { get; set; }

        public override void OnRegister()
        {
			View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<SDK.UI.EventTriggerListener, System.Action>
            {
                {View.Ok, () => { UISignalManager.CloseUISignal.Dispatch(View.UIName); SignalManager.ViewSignalManager.BallTurnSetGoldSignal.Dispatch(); } },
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
