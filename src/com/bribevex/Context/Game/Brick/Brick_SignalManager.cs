/*
 * Holds the brick game's shared signals as a singleton, grouped into command, view and service
 * sets, of which only the view set declares signals. Views and mediators get it injected and
 * exchange events by dispatching and listening on its readonly fields.
 */
using strange.extensions.signal.impl;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Brick
{
	public class BrickSignalManager : Singleton<BrickSignalManager>
	{

		/// <summary>
		/// The fields are readonly, so listeners added by one mediator and dispatches from another
		/// always meet on the same signal objects.
		/// </summary>
		public readonly CommandManager CommandSignalManager = new CommandManager();
		public readonly ViewManager ViewSignalManager = new ViewManager();
		public readonly ServiceManager ServiceSignalManager = new ServiceManager();

		public class CommandManager
		{

		}

		public class ViewManager
		{
			/// <summary>
			/// 刷新主界面
			/// </summary>
			public readonly Signal BallMainUIRefreshSignal = new Signal();
			public readonly Signal<RedPacketButtonParameter> BallMainUIRedPacketRefreshSignal = new Signal<RedPacketButtonParameter>();
			public readonly Signal<bool> BallSetPanelStateSignal = new Signal<bool>();
			public readonly Signal BallSetPanelProgressSignal = new Signal();
			public readonly Signal BallSetPanelScoreSignal = new Signal();
			public readonly Signal BallSetPanelBallNumSignal = new Signal();
			public readonly Signal BallSetPanelCoinSignal = new Signal();
			public readonly Signal<bool, int> BallSetPanelBeginnerGuidSignal = new Signal<bool, int>();
			public readonly Signal<bool> BallSetPanelShowStatusSignal = new Signal<bool>();
			/// <summary>
			/// Dispatched by the reward-result panel's Ok button after it closes. The two-float
			/// BallLevelUpSignal below is the one the level-up mediator subscribes its view to.
			/// </summary>
			public readonly Signal BallTurnSetGoldSignal = new Signal();
			/// <summary>
			/// 砖块被灌满
			/// </summary>
			public readonly Signal<float,float> BallTurnStartLotterySignal = new Signal<float, float>();
			/// <summary>
			/// 升级了
			/// </summary>
			public readonly Signal<float,float> BallLevelUpSignal = new Signal<float, float>();
			/// <summary>
			/// 连击奖励金币
			/// </summary>
			public readonly Signal CommboGoldSignal = new Signal();
			public readonly Signal BrickRedPackGainSignal = new Signal();
			public readonly Signal TurnTableSignal = new Signal();
			public readonly Signal PhoneRewardSignal = new Signal();
			public readonly Signal<float> BallMoenyRefreshSignal = new Signal<float>();
			public readonly Signal<bool> BrickSetRestartButtonSignalSignal = new Signal<bool>();
		}

		public class ServiceManager
		{

		}
	}
}
