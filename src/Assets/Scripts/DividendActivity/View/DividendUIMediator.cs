/*
 * Connects the dividend view to the app. DividSetItemSignal delivers data straight to
 * View.SetItem, and the four trigger listeners map to the view's own handler methods rather than
 * to inline lambdas.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using System;
using com.bribevex.Context.Game.Activity;
using UnityEngine.Scripting;

using GameObjectHelper = com.bribevex.SDK.GameObjectHelper;

//EncodeStart
public class DividendUIMediator : ActivityBaseUIMediator
{
    [Inject]
	public DividendUIView View { get; set; }
	
	// 添加逻辑代码请写在该函数下面
	public override void OnRegister()
	{
		View.OnClickSignal.AddListener(OnClick);
		SignalManager.ViewSignalManager.DividSetItemSignal.AddListener(View.SetItem);
		ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
	    {
            { View.Quit, View.QuitEvent },
            { View.QuestionDiv, View.QuesDivEvent },
            { View.QuestionAd, View.QuesAdEvent },
            { View.btnGetXingScrp, View.GetXingScrpEvent },
	    };
		base.OnRegister();
	}
	
	// 添加逻辑代码请写在该函数下面
	public override void OnRemove()
	{
		base.OnRemove();
		// Removes the SetItem subscription added in OnRegister, so the signal stops calling into
		// this view once the mediator is removed.
		SignalManager.ViewSignalManager.DividSetItemSignal.RemoveListener(View.SetItem);
		View.OnClickSignal.RemoveListener(OnClick);
        ViewEventTriggerActions = null;
	}
	
}
//EncodeEnd
