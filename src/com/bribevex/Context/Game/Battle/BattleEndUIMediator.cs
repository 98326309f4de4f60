/*
 * Binds the end-of-battle screen to input: on register it forwards the view's click signal to
 * OnClick and maps the Restart and RestartVideo triggers to the view's restart handlers, and on
 * remove it undoes both after the base teardown.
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
    public class BattleEndUIMediator : BattleBaseUIMediator
    {
        [Inject]
        public BattleEndUIView View { get; set; }
        
        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                {
                    View.Restart, () =>
                    {
                        View.RestartEvent();
                    }
                },
                {
                    View.RestartVideo, () =>
                    {
                        View.RestartVideoEvent();
                    }
                },
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            // Nulling the map after base.OnRemove drops the lambdas that refer to View.
            ViewEventTriggerActions = null;
        }
    }
}
