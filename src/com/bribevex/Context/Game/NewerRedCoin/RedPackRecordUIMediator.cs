/*
 * Connects RedPackRecordUIView to its base mediator. OnRegister subscribes the view's click signal
 * and maps CloseBtn to CloseEvent before calling the base. OnRemove calls the base first, then
 * undoes both.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
	public class RedPackRecordUIMediator : NewerRedCoinBaseUIMediator
    {
        #region Inject
        [Inject]
		public RedPackRecordUIView View {get;set;}
		#endregion

		#region 初始化
		override public void OnRegister(){
			View.OnClickSignal.AddListener(OnClick);

			ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>(){
				{View.CloseBtn,()=>{View.CloseEvent();}},
			};
			base.OnRegister();
		}
		override public void OnRemove(){
			base.OnRemove();
			View.OnClickSignal.RemoveListener(OnClick);
			ViewEventTriggerActions = null;
		}
        #endregion

    }
}
