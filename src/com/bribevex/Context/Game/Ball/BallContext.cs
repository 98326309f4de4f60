/*
 * Sets up the dependency context for the ball game. The model and signal manager singletons are
 * bound with BallStartCommand as the start command, and the double-click signal is bound to its
 * own command. Each ball UI view is then paired with its mediator. BallRoot creates this context
 * in Awake.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using strange.extensions.injector.api;
using strange.extensions.context.api;
using strange.extensions.command.api;
using strange.extensions.context.impl;
using strange.extensions.command.impl;
using com.bribevex.Context.UI;
using com.bribevex.Common;
using com.bribevex.Context.Game.Scene;

namespace com.bribevex.Context.Game.Ball
{
	public class BallContext : SignalMVCSContext< BallStartSignal>
	{
		public BallContext (MonoBehaviour view) : base (view)
		{
		}

		protected override void MapBindings ()
		{
			// The objects passed in are the Singleton<T>.Instance objects, so the context works on
			// the same model and signal manager that other code reaches through Singleton<T>.
			MapBindings<BallSignalManager, BallModel, BallStartCommand>(Singleton<BallSignalManager>.Instance, Singleton<BallModel>.Instance);
			// The signal comes from the same singleton instance, so a dispatch made anywhere
			// through Singleton<BallSignalManager> runs ShowDoubleClickCommand.
			CommandBinder.Bind (Singleton<BallSignalManager>.Instance.ShowDoubleClickSignal).To<ShowDoubleClickCommand>();

			BindUIView<BallMainUIView, BallMainUIMediator>();
			BindUIView<BallEndUIView, BallEndUIMediator>();
			BindUIView<BallGeXingHuaUIView, BallGeXingHuaUIMediator>();
			BindUIView<BallLevelUpUIView, BallLevelUpUIMediator>();
			BindUIView<BallTableUIView, BallTableUIMediator>();
			BindUIView<TurntableUIView, TurntableUIMediator>();
			BindUIView<BallRestartUIView, BallRestartUIMediator>();
			BindUIView<RedPacketTiXianJiLuUIView, RedPacketTiXianJiLuUIMediator>();
			BindUIView<RedPacketTiXianUIView, RedPacketTiXianUIMediator>();
			BindUIView<BallGetSomethingSuccessUIView, BallGetSomethingSuccessUIMediator>();
			BindUIView<SettingUIView, SettingUIMediator>();
			BindUIView<BallQianDaoUIView, BallQianDaoUIMediator>();

		}
	}

	
	
	public class BallRoot : ContextRoot< BallRoot, BallContext >
	{
		void Awake()
		{
			Context = new BallContext(this);
		}
	}
}
