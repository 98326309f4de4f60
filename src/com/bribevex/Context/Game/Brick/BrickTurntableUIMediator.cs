/*
 * Mediator for the turntable panel. Besides the view's click signal, it subscribes View.SetGold
 * and View.StartLottery to two ViewSignalManager signals. Quit and Close map to
 * TurntableEvent(false), StartTurn to StartTurntableEvent and LingQu to LingQuEvent. OnRemove
 * unsubscribes the same View method groups after the base removal, so each signal added in
 * OnRegister needs a matching removal there.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace com.bribevex.Context.Game.Brick
{
    public class BrickTurntableUIMediator : BrickBaseUIMediator
    {
        [Inject]
        public BrickTurntableUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            SignalManager.ViewSignalManager.BallTurnSetGoldSignal.AddListener(View.SetGold);
            SignalManager.ViewSignalManager.BallTurnStartLotterySignal.AddListener(View.StartLottery);
            // Quit and Close share one action, so both leave through the same
            // TurntableEvent(false) path.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.Quit, () =>
                    {
                        View.TurntableEvent(false);
                    }
                },
                { View.Close, () =>
                    {
                        View.TurntableEvent(false);
                    }
                },
                { View.StartTurn, () =>
                    {
                        View.StartTurntableEvent();
                    }
                },
                { View.LingQu, () =>
                    {
                        View.LingQuEvent();
                    }
                },
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();

            View.OnClickSignal.RemoveListener(OnClick);
            SignalManager.ViewSignalManager.BallTurnSetGoldSignal.RemoveListener(View.SetGold);
            SignalManager.ViewSignalManager.BallTurnStartLotterySignal.RemoveListener(View.StartLottery);
            
            ViewEventTriggerActions = null;
        }
    }
}
