/*
 * Wires the update-version prompt. Cancel and Quit play the close sound and close the panel, while
 * Confirm first opens the app download address from AppInfoConfig and then closes the same way.
 * OnRemove runs the base removal, then drops the click listener and clears the button table.
 */
using UnityEngine;
using strange.extensions.mediation.api;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using System.Collections.Generic;
using System;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleUpdateVersionUIMediator : BattleBaseUIMediator
    {
        [Inject]
        public BattleUpdateVersionUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Cancel, ()=>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    } } ,
                   { View.Quit, ()=>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    } } ,

                { View.Confirm, ()=>
                    {
                        // The download address is handed to the platform before the close
                        // dispatch, so the panel closes right after the link opens.
                        Application.OpenURL(ConfigManager.AppInfoConfig.GetAppDownloadUrl());
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    } },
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
