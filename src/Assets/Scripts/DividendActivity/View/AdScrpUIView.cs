/*
 * View holding the close and acknowledge listeners, which AdScrpUIMediator wires to closing the
 * panel; it adds nothing of its own at show time.
 */
using com.bribevex.Common;
using UnityEngine.UI;
using com.bribevex.UI.Helper;
using com.bribevex.SDK.UI;
using com.bribevex.Context.Game.Activity;
using com.bribevex.ChannelSDK;
using com.bribevex.SDK;
using LitJson;
using UnityEngine;

//EncodeStart
public class AdScrpUIView : ActivityBaseUIView
{
	[AutoUIInject("Panel/Close")]
	public EventTriggerListener Quit;
	[AutoUIInject("Panel/btnKnow")]
	public EventTriggerListener btnKnow;
	
	protected override void InitAfterShow()
	{
		base.InitAfterShow();
	}

}
//EncodeEnd
