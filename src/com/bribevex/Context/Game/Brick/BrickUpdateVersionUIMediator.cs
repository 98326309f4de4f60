/*
 * Mediator for the update-version popup. It maps each of the view's three buttons to an action:
 * Cancel and Quit play the close sound and close the popup, while Confirm first opens the app's
 * download URL and then closes it. The action map is built before base.OnRegister runs. OnRemove
 * calls base.OnRemove first, then detaches the click listener and drops the map.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickUpdateVersionUIMediator : BrickBaseUIMediator
    {
        [Inject]
        public BrickUpdateVersionUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>
            {
                { View.Cancel, () => {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                    UISignalManager.CloseUISignal.Dispatch(View.UIName); }},
                { View.Quit, () => {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                    UISignalManager.CloseUISignal.Dispatch(View.UIName);}},
                { View.Confirm, () =>
                    {
                        // The URL comes from AppInfoConfig; the popup closes after the page is
                        // opened.
                        Application.OpenURL(ConfigManager.AppInfoConfig.GetAppDownloadUrl());
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }},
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
