/*
 * Connects the phone-chip turntable screen to its view. It forwards daily sign-in refreshes and
 * draw results from the shared signals into the view, and maps each button to a click action. Most
 * actions play a sound and then call a view method, toggle the rules panel or show a text prompt.
 * OnRemove undoes each listener added in OnRegister.
 */
using System.Collections.Generic;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using ChannelSDKManager = com.bribevex.ChannelSDK.AllSDKManager; 
namespace com.bribevex.Context.Game.Activity
{
    public class ChipMainUIMediator : ActivityBaseUIMediator
    {
        [Inject]
        public ChipMainUIView View { get; set; }
        
        public override void OnRegister()
        {
            // These listeners are removed in OnRemove with the same delegates, so the screen
            // leaves no listener behind once it closes.
            View.OnClickSignal.AddListener(OnClick);
            SignalManager.ViewSignalManager.RefreshChipDailySignSignal.AddListener(View.RefreshDaily);
            SignalManager.ViewSignalManager.StartChipTurnSignal.AddListener(View.StartLottery);
            
            // The trigger-to-action table is filled before base.OnRegister runs, so the base call
            // sees every entry.
            ViewEventTriggerActions = new Dictionary<SDK.UI.EventTriggerListener, System.Action>
            {
                {
                    View.Quit, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                        View.TurntableEvent(false);
                    
                    }
                },
                {
                    View.DailySignQianDao, () =>
                    { 
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        View.DailySignQianDaoEvent();//手机每日签到
                    }
                }, 
                {
                    View.StartTurn, () =>
                    { 
                        // Unlike the other buttons, this one plays no click sound.
                        View.StartTurntableEvent();
                    }
                },
                {
                    View.GuiZe, () =>
                    {  
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        // The rules button and its close button only show or hide the GongLue
                        // panel.
                        View.GongLue.SetActiveSilent(true);
                    }
                },
                {
                    View.GongLueClose, () =>
                    {  
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                        View.GongLue.SetActiveSilent(false);
                    }
                },
                {
                    View.DuiHuan, () =>
                    {  
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        // The exchange and address buttons only show a prompt text; nothing is
                        // exchanged here.
                        UISignalManager.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.PhoneExchangeTips));
                    }
                },
                {
                    View.Address, () =>
                    {  
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        UISignalManager.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.PhoneFragmentNotEnoughDes));
                    }
                },
                {
                    View.RedDuiHuan, () =>
                    {  
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        UISignalManager.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.PhoneRedPacketExchangeTips));
                    }
                },
                {
                    View.ShiPinVideo, () =>
                    {  
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        // The extra-draw video button leaves all of its work to the view.
                        View.MoreChouJiangVideoEvent();
                        
                    }
                }
            };
           
            base.OnRegister();
        }

        public override void OnRemove()
        {
            // Base cleanup runs first, then the listeners are removed and the action table is
            // dropped.
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            SignalManager.ViewSignalManager.RefreshChipDailySignSignal.RemoveListener(View.RefreshDaily);
            SignalManager.ViewSignalManager.StartChipTurnSignal.RemoveListener(View.StartLottery);
            ViewEventTriggerActions = null;
        }
    }
}
