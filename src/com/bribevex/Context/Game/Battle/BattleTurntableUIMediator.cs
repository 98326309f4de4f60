/*
 * Wires BattleTurntableUIView to its signals and buttons. The gold and lottery-start signals call
 * view methods, both close controls call TurntableEvent(false), and the start and claim buttons
 * call their own view handlers. OnRemove runs the base removal, then detaches the same two signals
 * and clears the button table.
 */
using UnityEngine;
using strange.extensions.mediation.api;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using System.Collections.Generic;
using System;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleTurntableUIMediator : BattleBaseUIMediator
    {
        [Inject]
        public BattleTurntableUIView View { set; get; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            SignalManager.ViewSignalManager.BallTurnSetGoldSignal.AddListener(View.SetGold);
            SignalManager.ViewSignalManager.BallTurnStartLotterySignal.AddListener(View.StartLottery);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Quit, () => {
                    // TurntableEvent returns early while the pointer is spinning, so neither close
                    // control can shut the panel mid-spin.
                    View.TurntableEvent(false);
                } },
                { View.Close, () => {
                    View.TurntableEvent(false);
                } },
                 { View.StartTurn, () => {
                    View.StartTurntableEvent();
                } },
                 { View.LingQu, () => {
                    View.LingQuEvent();
                } }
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
