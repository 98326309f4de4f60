/*
 * Sets up the UI context's wiring when the context maps its bindings. It hands the shared
 * UISignalManager and UIModel singletons to the base mapping, together with UIStartCommand as the
 * start command. It then binds each UI signal on the shared signal manager to the command that
 * handles it, and registers the message-box views with their mediators. Code anywhere that
 * dispatches one of these signal instances after mapping runs the bound command.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.UI;
using com.bribevex.SDK;
using UnityEngine;

namespace com.bribevex.Context.UI {
	public class UIContext: SignalMVCSContext<UIStartSignal>
	{
		public UIContext(MonoBehaviour view) : base(view)
		{
		}

		protected override void MapBindings()
		{
			// The same singleton instances passed here are the ones bound below, so the model and
			// signals a command receives are the ones the rest of the game reads and dispatches.
			MapBindings<UISignalManager, UIModel, UIStartCommand>(Singleton<UISignalManager>.Instance, Singleton<UIModel>.Instance);
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.OpenUISignal).To<OpenUICommand>();
		    CommandBinder.Bind(Singleton<UISignalManager>.Instance.BackOpenFormerUIsSignal).To<BackOpenFormerUIsCommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.CloseUISignal).To<CloseUICommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.CloseUIAndPromptSignal).To<CloseUIAndPromptCommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.CloseAllUIBeforeChangeSceneSignal).To<CloseAllUIBeforeChangeSceneCommand>();
			CommandBinder.Bind(Singleton<UISignalManager>.Instance.ShowPromptSignal).To<ShowPromptCommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.ShowHideAllUISignal).To<ShowHideAllUICommand>();
			CommandBinder.Bind(Singleton<UISignalManager>.Instance.QiPaoSignal).To<QiPaoCommand>();
			CommandBinder.Bind(Singleton<UISignalManager>.Instance.OpenMessageBoxSignal).To<OpenMessageBoxCommand>();
			CommandBinder.Bind(Singleton<UISignalManager>.Instance.ReturnToMainUISignal).To<ReturnToMainUICommand>();
			CommandBinder.Bind(Singleton<UISignalManager>.Instance.ShowUI3DActorSignal).To<ShowUI3DActorCommand>();
			CommandBinder.Bind(Singleton<UISignalManager>.Instance.HideUI3DActorSignal).To<HideUI3DActorCommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.AddExpPromptSignal).To<AddExpPromptCommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.ZhanLiChangePromptSignal).To<ZhanLiChangePromptCommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.ShowOrHideSceneBackgroundSignal).To<ShowOrHideSceneBackgroundCommand>();

            // Each call pairs a view type with the mediator that is created for it.
            BindUIView<MessageBoxUIView, MessageBoxUIMediator>();
			BindUIView<MessageBox1UIView, MessageBox1UIMediator>();
			BindUIView<MessageBox2UIView, MessageBox2UIMediator>();
			BindUIView<MessageBox3UIView, MessageBox3UIMediator>();
			BindUIView<MessageTextBoxUIView, MessageTextBoxUIMediator>();
			BindUIView<MessageBoxBuyUIView, MessageBoxBuyUIMediator>();
			BindUIView<MessageBoxConnectionUIView, MessageBoxConnectionUIMediator>();
		}
	}
}
