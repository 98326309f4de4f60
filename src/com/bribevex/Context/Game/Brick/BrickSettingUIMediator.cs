/*
 * Mediator for the settings panel. It wires the view's click signal to the inherited OnClick and
 * maps each view listener to an action. Quit and Bg close the panel. ZhenDong and Music each flip
 * a flag in BrickGameRecord.System and save it. Restart starts the view's restart-with-video flow,
 * and Player and Private both open the view's single URL.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickSettingUIMediator : BrickBaseUIMediator
    {
        [Inject]
        public BrickSettingUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.Quit, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                },
                { View.Bg, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                },
                { View.ZhenDong, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        // The flag is flipped and saved first, and the Open and Close markers then
                        // read the new value. After turning IsShakeEffectOn off, Close is shown
                        // and Open hidden.
                        ManagerMediator.BrickGameRecord.System.IsShakeEffectOn = !ManagerMediator.BrickGameRecord.System.IsShakeEffectOn;
                        ManagerMediator.BrickGameRecord.SaveSystem();
                        SDK.GameObjectHelper.SetActiveSilent(View.ZhenDongClose, !ManagerMediator.BrickGameRecord.System.IsShakeEffectOn);
                        SDK.GameObjectHelper.SetActiveSilent(View.ZhenDongOpen, ManagerMediator.BrickGameRecord.System.IsShakeEffectOn);
                    }
                },
                { View.Music, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        // Same pattern as ZhenDong, for IsSoundEffectOn. The view's InitAfterShow
                        // sets these same markers from the stored flags when the panel opens.
                        ManagerMediator.BrickGameRecord.System.IsSoundEffectOn = !ManagerMediator.BrickGameRecord.System.IsSoundEffectOn;
                        ManagerMediator.BrickGameRecord.SaveSystem();
                        SDK.GameObjectHelper.SetActiveSilent(View.MusicClose, !ManagerMediator.BrickGameRecord.System.IsSoundEffectOn);
                        SDK.GameObjectHelper.SetActiveSilent(View.MusicOpen, ManagerMediator.BrickGameRecord.System.IsSoundEffectOn);
                    }
                },
                { View.Restart, () =>
                    {
                        // No sound is played here, because RestartVideoEvent and OpenUrl each play
                        // the button sound themselves.
                        View.RestartVideoEvent();
                    }
                },
                { View.Player, () =>
                    {
                        View.OpenUrl();
                    }
                },
                { View.Private, () =>
                    {
                        View.OpenUrl();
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
