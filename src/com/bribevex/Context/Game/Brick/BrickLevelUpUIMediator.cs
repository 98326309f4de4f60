/*
 * Binds the level-up panel while registered. The view's LevelUpGetRedPacket handler listens to
 * BallLevelUpSignal, and Continue plus the four gift buttons map to view methods, with Gift0 to
 * Gift3 passing indexes 0 to 3.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickLevelUpUIMediator : BrickBaseUIMediator
    {
        [Inject]
        public BrickLevelUpUIView View { get; set; }

        public override void OnRegister()
        {
			View.OnClickSignal.AddListener(OnClick);
			SignalManager.ViewSignalManager.BallLevelUpSignal.AddListener(View.LevelUpGetRedPacket);
			ViewEventTriggerActions = new Dictionary<SDK.UI.EventTriggerListener, System.Action>
            {
                { View.ContinueGame, () => View.ContinueEvent()},
				{View.Gift0, () => View.GiftEvent(0)},
				{View.Gift1, () => View.GiftEvent(1)},
				{View.Gift2, () => View.GiftEvent(2)},
				{View.Gift3, () => View.GiftEvent(3)},
			};
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
			View.OnClickSignal.RemoveListener(OnClick);
			// Unsubscribing here keeps the level-up signal from calling into a removed view; both
			// action maps are also cleared.
			SignalManager.ViewSignalManager.BallLevelUpSignal.RemoveListener(View.LevelUpGetRedPacket);
			ViewEventTriggerActions = null;
			ArrayViewEventTriggerActions = null;
        }
    }
}
