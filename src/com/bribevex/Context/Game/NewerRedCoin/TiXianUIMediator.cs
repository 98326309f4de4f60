/*
 * Wires TiXianUIView while it is registered: four SignalManager signals call the view's refresh
 * methods, and twelve buttons map to view handlers. RefreshCashListSignal is the one CashElement
 * dispatches after a click, so those clicks reach View.RefreshCashList. OnRemove removes each
 * listener it added and clears the button map.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
	public class TiXianUIMediator : NewerRedCoinBaseUIMediator
    {
        #region Inject
        [Inject]
		public TiXianUIView View {get;set;}
		#endregion

		#region 初始化
		override public void OnRegister(){
			View.OnClickSignal.AddListener(OnClick);
			SignalManager.ViewSignalManager.RefreshCashListSignal.AddListener(View.RefreshCashList);
			SignalManager.ViewSignalManager.RefreshTiXianTab1Signal.AddListener(View.RefreshTab1Con);
			SignalManager.ViewSignalManager.RefreshTiXianTab2Signal.AddListener(View.RefreshLingHuaMoney);
			SignalManager.ViewSignalManager.RefreshTiXianClockIn.AddListener(View.RefreshClockIn);

			// GetMoneyBtn and MoneyBtn share GetMoneyBtnEvent and differ only by the argument 1 or
			// 2.
			ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>(){
				{View.CloseBtn,()=>{View.CloseEvent();}},
				{View.DesBtn,View.DesBtnEvent},	
				{View.RecordBtn,View.RecordBtnEvent},
				{View.Tab1Btn,View.Tab1BtnEvent},
				{View.Tab2Btn,View.Tab2BtnEvent},
				{View.RefreshBtn,View.RefreshBtnEvent},
				{View.GetMoneyBtn,()=>{View.GetMoneyBtnEvent(1);}},
				{View.CashBtn,View.CashBtnEvent},
				{View.MoneyBtn,()=>{View.GetMoneyBtnEvent(2);}},
				{View.VideoBtn,View.VideoBtnEvent},
				{View.ClockBtn,View.ClockBtnEvent},
				{View.ConfirmBtn,View.ConfirmBtnEvent},
			};
			base.OnRegister();
		}
		override public void OnRemove(){
			base.OnRemove();
			View.OnClickSignal.RemoveListener(OnClick);
			SignalManager.ViewSignalManager.RefreshCashListSignal.RemoveListener(View.RefreshCashList);
			SignalManager.ViewSignalManager.RefreshTiXianTab1Signal.RemoveListener(View.RefreshTab1Con);
			SignalManager.ViewSignalManager.RefreshTiXianTab2Signal.RemoveListener(View.RefreshLingHuaMoney);
			SignalManager.ViewSignalManager.RefreshTiXianClockIn.RemoveListener(View.RefreshClockIn);

			ViewEventTriggerActions = null;
		}
        #endregion

    }
}
