/*
 * View for the RedPacketTiXianJiLu panel. It exposes the Quit listener and adds nothing to the
 * base show step.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.SDK;
using com.bribevex.Activity;


namespace com.bribevex.Context.Game.Ball
{
	public class RedPacketTiXianJiLuUIView : BallBaseUIView
	{
        [AutoUIInject("Panel/Close")]
        public EventTriggerListener Quit;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
        }
    }
}
