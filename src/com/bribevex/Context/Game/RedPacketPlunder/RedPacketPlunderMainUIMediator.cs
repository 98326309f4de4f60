/*
 * Connects the main plunder view to input and signals. Button clicks are dispatched through a
 * table of actions: quit closes the view, change rerolls the enemies, add buys a try. The refresh
 * signal that the battle view dispatches goes to ToggleClickCallBack, and the notice signal opens
 * the notice panel. OnRemove detaches the same listeners and clears the table.
 */
namespace com.bribevex.Context.Game.RedPacketPlunder
{
    using com.bribevex.Common;
    using com.bribevex.Context.UI;
    using com.bribevex.SDK.UI;
    using strange.extensions.mediation.impl;
    using System;
    using System.Collections.Generic;

    public class RedPacketPlunderMainUIMediator : RedPacketPlunderBaseUIMediator
    {
        [Inject]
        public RedPacketPlunderMainUIView View { get; set; }

        public override void OnRegister()
        {
            this.View.OnClickSignal.AddListener(new Action<EventTriggerListener>(this.OnClick));
            // The battle view dispatches 0 or 1 here, so after a fight the tab it came from is
            // redrawn.
            base.SignalManager.ViewSignalManager.RefreshHongBaoQiangDuoInfoSignal.AddListener(new Action<int>(this.View.ToggleClickCallBack));
            base.SignalManager.ViewSignalManager.RefreshNoticeInfoSignal.AddListener(new Action<int>(this.View.OpenNoticePanel));
            Dictionary<EventTriggerListener, Action> viewActions = new Dictionary<EventTriggerListener, Action>();
            viewActions.Add(this.View.Quit, () => {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                base.UISignalManager.CloseUISignal.Dispatch(this.View.UIName);
            });
            viewActions.Add(this.View.Btn_Change, () => {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                this.View.ChangeEvent();
            });
            viewActions.Add(this.View.Btn_Add, () => {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                this.View.AddTimesEvent();
            });
            base.ViewEventTriggerActions = viewActions;
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            // A new Action built over the same target and method compares equal to the one added
            // in OnRegister, which is what lets these calls detach the earlier listeners.
            this.View.OnClickSignal.RemoveListener(new Action<EventTriggerListener>(this.OnClick));
            base.SignalManager.ViewSignalManager.RefreshHongBaoQiangDuoInfoSignal.RemoveListener(new Action<int>(this.View.ToggleClickCallBack));
            base.SignalManager.ViewSignalManager.RefreshNoticeInfoSignal.RemoveListener(new Action<int>(this.View.OpenNoticePanel));
            base.ViewEventTriggerActions = null;
        }
    }
}
