/*
 * Connects the personalization panel's buttons. Quit plays the button sound, restarts the red
 * package timer and closes the panel by its UIName. Left and Right page backward and forward. The
 * two coin buttons buy a random ball skin or table icon. The video button grants coins.
 * Registration and removal follow the same order as the other ball mediators: the click signal and
 * action map are set up before base.OnRegister and torn down after base.OnRemove.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using System;
using System.Collections.Generic;

namespace com.bribevex.Context.Game.Ball
{
    public class BallGeXingHuaUIMediator : BallBaseUIMediator
    {
        [Inject]
        public BallGeXingHuaUIView View
        {
            get; set;
        }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Quit,()=>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        // The timer is restarted here because this view has no OnHide override
                        // that would do it.
                        Model.RestartCheckRedPackageTime();
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                },
                { View.Left,()=>{View.FastBrowes(false); } },
                { View.Right,()=>{ View.FastBrowes(true); } },
                { View.BallCoinButton,()=>{ View.CostCoinToBall(); } },
                { View.TableCoinButton,()=>{ View.CostCoinToTableIcon(); } },
                { View.VideoButton,()=>{ View.ShowVideoEvent(); } },
            };

            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();

            View.OnClickSignal.RemoveListener(OnClick);

            // Dropping the map releases the closures that capture View and Model.
            ViewEventTriggerActions = null;
        }
    }
}
