/*
 * Mediator for the RedPacketTiXianJiLu panel. It subscribes the view's click signal and maps the
 * Quit listener to closing the panel, undoing both in OnRemove.
 */
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Ball
{
	public class RedPacketTiXianJiLuUIMediator : BallBaseUIMediator
	{
        [Inject]
		public RedPacketTiXianJiLuUIView View { get; set; }

		public override void OnRegister()
		{
			View.OnClickSignal.AddListener (OnClick);

			ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>()
			{
                {View.Quit, () => 
                    {
                        // Closes without the button sound that the other panels play.
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    } 
                },
			};

			base.OnRegister ();
		}

		public override void OnRemove()
		{
			base.OnRemove();
			View.OnClickSignal.RemoveListener(OnClick);

			ViewEventTriggerActions = null;
		}
    }
}
