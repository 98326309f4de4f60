/*
 * Binds the item-reward screen's Ok trigger: tapping it closes the screen and then dispatches the
 * parameterless BallTurnSetGoldSignal. The view has already granted the item when it was shown, so
 * Ok only closes and signals. Click and trigger listeners are removed after base.OnRemove.
 */
using System;
using System.Collections.Generic;
using com.bribevex.SDK;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using DiffMatchPatch;
using DG.Tweening;
using DragonBones;
using UnityEngine.UI;
using UnityEngine;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleGetSomethingSuccessUIMediator : BattleBaseUIMediator
    {
        [Inject]
        public BattleGetSomethingSuccessUIView View { get; set; }
        
        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                {
                    View.Ok, () =>
                    {
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                        SignalManager.ViewSignalManager.BallTurnSetGoldSignal.Dispatch();
                    }
                },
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
