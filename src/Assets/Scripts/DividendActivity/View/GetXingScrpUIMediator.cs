/*
 * Mediator for a panel whose close and acknowledge listeners both play the close sound and
 * dispatch CloseUISignal with the view's UIName; remaining clicks fall through to the base
 * OnClick.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using System;
using com.bribevex.Activity;
using com.bribevex.Context.Game.Activity;
using UnityEngine.Scripting;

using GameObjectHelper = com.bribevex.SDK.GameObjectHelper;

//EncodeStart
public class GetXingScrpUIMediator : ActivityBaseUIMediator
{
    [Inject]
	public GetXingScrpUIView View { get; set; }
	
	// 添加逻辑代码请写在该函数下面
	public override void OnRegister()
	{
		View.OnClickSignal.AddListener(OnClick);
		// The listener-to-action map is assigned before base.OnRegister runs, so the base
		// registration already sees it; OnRemove sets it back to null.
		ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
	    {
            { View.Quit, ()=> { ManagerMediator.AudioManager.PlayAudio(AudioId.Close); UISignalManager.CloseUISignal.Dispatch(View.UIName); } },
            { View.btnKnow, ()=> { ManagerMediator.AudioManager.PlayAudio(AudioId.Close); UISignalManager.CloseUISignal.Dispatch(View.UIName); } },
	    };
		base.OnRegister();
	}
	
	// 添加逻辑代码请写在该函数下面
	public override void OnRemove()
	{
		base.OnRemove();
		View.OnClickSignal.RemoveListener(OnClick);
        ViewEventTriggerActions = null;
	}
	
}
//EncodeEnd
