/*
 * Binds the BattleGeXingHua screen's triggers to actions: Quit plays the button sound, restarts
 * the model's red package check time and closes the screen; Left and Right page between the view's
 * panels; the two coin buttons buy a ball or a table icon; the video button plays a rewarded
 * video. Listeners are added before base.OnRegister and removed after base.OnRemove.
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
    public class BattleGeXingHuaUIMediator : BattleBaseUIMediator
    {
        [Inject]
        public BattleGeXingHuaUIView View { get; set; }
        
        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                {
                    View.Quit, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        // Quitting restarts the red package check time before closing, as hiding
                        // the end screen also does.
                        Model.RestartCheckRedPackageTime();
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                },
                {
                    View.Left, () =>
                    {
                        // false pages backward and true pages forward, with wrap-around handled in
                        // FastBrowes.
                        View.FastBrowes(false);
                    }
                },
                {
                    View.Right, () =>
                    {
                        View.FastBrowes(true);
                    }
                },
                {
                    View.BallCoinButton, () =>
                    {
                        View.CostCoinToBall();
                    }
                },
                {
                    View.TableCoinButton, () =>
                    {
                        View.CostCoinToTableIcon();
                    }
                },
                {
                    View.VideoButton, () =>
                    {
                        View.ShowVideoEvent();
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
