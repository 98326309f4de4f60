/*
 * Mediator for the plunder battle window. On register it connects the view's click signal, sends
 * the stop button to the view's StopEvent and makes the close button close the window. On remove
 * it runs the base cleanup first, then disconnects the click signal and drops the button map.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.context.api;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using DataPacker;
using DG.Tweening;

namespace com.bribevex.Context.Game.RedPacketPlunder
{
    public class RedPacketPlunderBattleUIMediator : RedPacketPlunderBaseUIMediator
    {
        [Inject] public RedPacketPlunderBattleUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Btn_Stop, ()=>
                    {
                        View.StopEvent();
                    }
                },
                { View.Close, ()=>
                    {
                        // Before the window closes, an empty plunder pool together with no red
                        // cash on RedPacketManager triggers CheckRedPacket; in every other case
                        // the window just closes.
                        if (Singleton<RedPacketPlunderModel>.Instance.CurPoolAmount == 0 && !RedPacketManager.Instance.isHaveRedCash)
                        {
                            RedPacketManager.Instance.CheckRedPacket();
                        }
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                }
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
