/*
 * Wires SevenDaySignUIView while it is registered: its click signal, the close and two sign
 * buttons, and two refresh signals that redraw the ten-day and seven-day sections.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
	public class SevenDaySignUIMediator : NewerRedCoinBaseUIMediator
    {
        #region Inject
        [Inject]
		public SevenDaySignUIView View {get;set;}
		#endregion

		#region 初始化
		override public void OnRegister(){
			View.OnClickSignal.AddListener(OnClick);

			// These signals come from View.SignalManager, so any dispatch while registered redraws
			// the matching section. OnRemove removes the same View methods so nothing calls into a
			// removed view.
			View.SignalManager.ViewSignalManager.RefreshTenSignSignal.AddListener(View.RefreshTenSign);
			View.SignalManager.ViewSignalManager.RefreshSevenSignSignal.AddListener(View.RefreshSevenSign);

			ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>(){
				{View.CloseBtn,()=>{View.CloseEvent();}},
				{View.TenSignBtn,View.TenSignBtnEvent},
				{View.SevenSignBtn,View.SevenSignBtnEvent},
			};
			base.OnRegister();
		}
		override public void OnRemove(){
			base.OnRemove();
			View.OnClickSignal.RemoveListener(OnClick);
			View.SignalManager.ViewSignalManager.RefreshTenSignSignal.RemoveListener(View.RefreshTenSign);
			View.SignalManager.ViewSignalManager.RefreshSevenSignSignal.RemoveListener(View.RefreshSevenSign);
			ViewEventTriggerActions = null;
		}
        #endregion

    }
}
