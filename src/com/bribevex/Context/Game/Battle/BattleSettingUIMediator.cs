/*
 * Mediator for the settings dialog: it subscribes the inherited OnClick to the view's click signal
 * and maps each button to an action. Quit and Bg close the dialog. ZhenDong and Music flip a flag
 * in the saved system record and show the matching Open or Close marker. Restart runs the view's
 * video restart, and Player and Private both call the view's OpenUrl.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleSettingUIMediator : BattleBaseUIMediator
    {
        [Inject]
        public BattleSettingUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.Quit, delegate
                              {
                                  ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                                  UISignalManager.CloseUISignal.Dispatch(View.UIName);
                              }
                },
                { View.Bg, delegate { 
                                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                                        UISignalManager.CloseUISignal.Dispatch(View.UIName); 
                                    } 
                },
                { View.ZhenDong, delegate {
                                                ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                                                
                                                // The flag is flipped, saved at once through
                                                // SaveSystem and then read back for the markers, so
                                                // Close shows when IsShakeEffectOn is now false and
                                                // Open shows when it is true.
                                                ManagerMediator.GameRecord.System.IsShakeEffectOn = !ManagerMediator.GameRecord.System.IsShakeEffectOn;
                                                ManagerMediator.GameRecord.SaveSystem();
                                                View.ZhenDongClose.SetActiveSilent(!ManagerMediator.GameRecord.System.IsShakeEffectOn);
                                                View.ZhenDongOpen.SetActiveSilent(ManagerMediator.GameRecord.System.IsShakeEffectOn);
                                            } 
                },
                { View.Music, delegate {
                                                ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

                                                // Same toggle pattern for IsSoundEffectOn; the
                                                // button sound is played before the flag changes.
                                                ManagerMediator.GameRecord.System.IsSoundEffectOn = !ManagerMediator.GameRecord.System.IsSoundEffectOn;
                                                ManagerMediator.GameRecord.SaveSystem();
                                                View.MusicClose.SetActiveSilent(!ManagerMediator.GameRecord.System.IsSoundEffectOn);
                                                View.MusicOpen.SetActiveSilent(ManagerMediator.GameRecord.System.IsSoundEffectOn);
                                            }
                },
                { View.Restart, delegate { 
                                                // No sound here, since RestartVideoEvent plays it.
                                                View.RestartVideoEvent();
                } },
                { View.Player, delegate { 
                                                // Player and Private run the same OpenUrl, which
                                                // plays the sound and opens one fixed address.
                                                View.OpenUrl();
                } },              
                { View.Private, delegate { 
                                                View.OpenUrl();
                } },
            };

            base.OnRegister();
        }

        public override void OnRemove()
        {
            // After the base cleanup the click listener is removed and the map cleared, undoing
            // OnRegister.
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
