/*
 * Connects the customisation panel's buttons to actions. Quit closes the panel. Left and Right,
 * the two coin-unlock buttons and the video button forward to view methods. The click listener and
 * action map are set before base.OnRegister and cleared after base.OnRemove.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickGeXingHuaUIMediator : BrickBaseUIMediator
    {
        [Inject]
        public BrickGeXingHuaUIView View { get; set; }

        public override void OnRegister()
        {
			View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<SDK.UI.EventTriggerListener, System.Action>
            {
                {
                    View.Quit,
                    () =>{
                        ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                        // Quitting restarts the red-package check timer before the panel is
                        // closed.
                        Model.RestartCheckRedPackageTime();
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                },
                {View.Left, () => View.FastBrowes(false)},
                {View.Right, () => View.FastBrowes(true)},
                {View.BallCoinButton, () => View.CostCoinToBall()},
                {View.TableCoinButton, () => View.CostCoinToTableIcon()},
                {View.VideoButton, () => View.ShowVideoEvent()},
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
