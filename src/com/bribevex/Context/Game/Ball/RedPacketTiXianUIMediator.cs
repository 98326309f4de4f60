/*
 * Mediator for the RedPacketTiXian panel. While registered, it subscribes the view's RefreshMoney
 * to BallMoenyRefreshSignal so the balance label follows changes. It also maps Quit, TiXianJiLu,
 * TiXianBtn and the SelectMoney array to their actions. OnRemove undoes each subscription and
 * clears both maps.
 */
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using com.bribevex.SDK.RedPacket;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Ball
{
	public class RedPacketTiXianUIMediator : BallBaseUIMediator
	{
        [Inject]
		public RedPacketTiXianUIView View { get; set; }
        
		public override void OnRegister()
		{
			View.OnClickSignal.AddListener (OnClick);
            SignalManager.ViewSignalManager.BallMoenyRefreshSignal.AddListener(View.RefreshMoney);

            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>()
            {
                {View.Quit, () => 
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    } 
                },
                {View.TiXianJiLu, () => 
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        // Asks RedPacketManager for the cash records; no panel is opened from
                        // here.
                        RedPacketManager.Instance.RequestCashRecord(true);
                    }
                },
                {View.TiXianBtn, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        // Passes the amount currently picked in the view, which is 100 until
                        // another entry is selected.
                        RedPacketManager.Instance.OpenCashTips(View.SelectMoneyNum);
                    }
                },
            };

            // Maps the whole SelectMoney listener array to one handler. The handler receives an
            // int, which the view uses as the index into its amount table.
            ArrayViewEventTriggerActions = new Dictionary<EventTriggerListener[], System.Action<int>>()
            {
                {View.SelectMoney, (index) => 
                    {
                        View.SelectMoneyEvent(index);
                    } 
                },
            };

            base.OnRegister ();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);

            SignalManager.ViewSignalManager.BallMoenyRefreshSignal.RemoveListener(View.RefreshMoney);
            ViewEventTriggerActions = null;
            ArrayViewEventTriggerActions = null;
        }
    }
}
