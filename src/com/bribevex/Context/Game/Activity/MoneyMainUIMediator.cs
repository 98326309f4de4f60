/*
 * Connects MoneyMainUIView to game signals and maps its buttons to handlers. OnRegister subscribes
 * view methods to signals from the shared view signal manager, covering the OneDraw card steps and
 * the money refreshes. It then builds a table from each clickable listener to an action that plays
 * a sound and calls into the view, and only after that calls the base registration. OnRemove runs
 * the base removal first, then undoes each signal subscription and clears the single-listener
 * table.
 */
using com.bribevex.Common;
using com.bribevex.Activity;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Context.Game.Activity
{
    public class MoneyMainUIMediator : ActivityBaseUIMediator
    {
        [Inject]
        public MoneyMainUIView View { set; get; }

        public override void OnRegister()
        {

            View.OnClickSignal.AddListener(OnClick);
            // Each signal subscription here has a matching RemoveListener in OnRemove, so view
            // methods stop being called once the mediator is removed; keep both lists in step when
            // adding a signal.
            SignalManager.ViewSignalManager.OneDrawPlayPaiSignal.AddListener(View.OneDraw.PlayWenHao);
            SignalManager.ViewSignalManager.OneDrawSetPaiSignal.AddListener(View.OneDraw.SetPai);
            SignalManager.ViewSignalManager.OneDrawOpenPaiSignal.AddListener(View.OneDraw.OpenPai);
            SignalManager.ViewSignalManager.MoneyRefreshSignal.AddListener(View.Refresh);
            SignalManager.ViewSignalManager.RedPacketRefreshSignal.AddListener(View.RefreshMoney);

            // Keys are the listener components themselves, so each button can appear only once; a
            // duplicate key makes the dictionary initializer throw when OnRegister runs.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Quit, ()=>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    } } ,
                { View.ShuoMing.ShuoMingButton, ()=>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        // The choice between draw, prompt and sign-in is made by the explanation
                        // element, using the flags from its last Refresh.
                        View.ShuoMing.ShuoMingEvent();
                    } } ,

                { View.OneDraw.ChouQuBtn, ()=>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        View.OneDraw.PlayChouQu();
                    } } ,

                { View.OneDraw.Close, ()=>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                        View.OneDraw.CloseOneDraw();
                    } } ,

                { View.OneDraw.Video, ()=>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        View.OneDraw.ShowVideo();
                    } },
                { View.TiXianBtn, ()=>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        View.CashDrawEvent();
                    } },
                { View.TiXianJiLu, () => {
                       ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        //打开提现记录
                        RedPacketManager.Instance.RequestCashRecord(true);
                    } }
            };
            // The array table maps a group of listeners to one action that receives the position
            // of the clicked element within View.OneDraw.ClickElements.
            ArrayViewEventTriggerActions = new Dictionary<EventTriggerListener[], Action<int>>()
            {
                { View.OneDraw.ClickElements, (index) =>
                    {
                        // While the model reports cash-out clicks as blocked, taps on the card
                        // elements are ignored and no sound is played.
                        if (!Singleton<ImportedActivityModel>.Instance.IsCashOutCanClick)
                        {
                            return;
                        }
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        View.OneDraw.ClickEvent(index);
                    } },
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();

            View.OnClickSignal.RemoveListener(OnClick);
            SignalManager.ViewSignalManager.OneDrawPlayPaiSignal.RemoveListener(View.OneDraw.PlayWenHao);
            SignalManager.ViewSignalManager.OneDrawSetPaiSignal.RemoveListener(View.OneDraw.SetPai);
            SignalManager.ViewSignalManager.OneDrawOpenPaiSignal.RemoveListener(View.OneDraw.OpenPai);
            SignalManager.ViewSignalManager.MoneyRefreshSignal.RemoveListener(View.Refresh);
            SignalManager.ViewSignalManager.RedPacketRefreshSignal.RemoveListener(View.RefreshMoney);
            // Only the single-listener table is reset here; ArrayViewEventTriggerActions keeps its
            // reference.
            ViewEventTriggerActions = null;
        }
    }
}
