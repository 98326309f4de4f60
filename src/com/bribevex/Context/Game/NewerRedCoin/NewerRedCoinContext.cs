/*
 * Sets up the injection context for the red coin feature. It binds the shared signal manager, the
 * model and the start command, then pairs each screen's view with its mediator.
 */
using strange.extensions.mvcs.impl;
using strange.extensions.signal.impl;
namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class NewerRedCoinContext : SignalMVCSContext<NewerRedCoinStartSignal>
    {
        public NewerRedCoinContext(UnityEngine.MonoBehaviour view) : base(view)
        {
        }

        protected override void MapBindings()
        {
            // The existing singleton instances are passed in, so the injected Model and
            // SignalManager are the same objects that code reaches through
            // Singleton<...>.Instance, and state and signals stay shared.
            MapBindings<NewerRedCoinSignalManager, NewerRedCoinModel, NewerRedCoinStartCommand>(
                com.bribevex.Common.Singleton<NewerRedCoinSignalManager>.Instance,
                com.bribevex.Common.Singleton<NewerRedCoinModel>.Instance);

            BindUIView<SevenDaySignUIView, SevenDaySignUIMediator>();
            BindUIView<GetRedCoinUIView, GetRedCoinUIMediator>();
            BindUIView<TiXianUIView, TiXianUIMediator>();
            BindUIView<RedPackRecordUIView, RedPackRecordUIMediator>();
            BindUIView<TiXianDesUIView, TiXianDesUIMediator>();
            BindUIView<WalletUIView, WalletUIMediator>();
            BindUIView<PlanUIView, PlanUIMediator>();
            BindUIView<WorkUIView, WorkUIMediator>();
            BindUIView<GetPaperCoinUIView, GetPaperCoinUIMediator>();
            BindUIView<GetCoinRewardUIView, GetCoinRewardUIMediator>();
            BindUIView<GuideUIView, GuideUIMediator>();
        }

    }
}
