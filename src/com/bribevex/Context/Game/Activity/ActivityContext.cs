/*
 * Sets up the activity dependency-injection context that is started by ActivityStartSignal. It
 * maps the signal manager and the model to their process-wide singleton instances, then pairs each
 * activity screen view with the mediator that drives it.
 */
using com.bribevex.Activity;
using UnityEngine;

namespace com.bribevex.Context.Game.Activity
{
    public class ActivityContext : SignalMVCSContext<ActivityStartSignal>
    {
        public ActivityContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void MapBindings()
        {
            // Handing over the existing Singleton instances lets injected members and direct
            // Singleton<T>.Instance calls, as in OneDrawPlayPai, share one model and one signal
            // manager.
            MapBindings<ActivitySignalManager, ActivityModel, ActivityStartCommand>(Common.Singleton<ActivitySignalManager>.Instance, Common.Singleton<ActivityModel>.Instance);

            // Each view type is bound to its mediator; a screen with no line here gets no mediator
            // from this context.
            BindUIView<ChipMainUIView, ChipMainUIMediator>();
            BindUIView<NewerAwardRecordUIView, NewerAwardRecordUIMediator>();
            BindUIView<NewerAwardUIView,NewerAwardUIMediator>();
            BindUIView<ServerGiftUIView, ServerGiftUIMediator>();
            BindUIView<MoneyMainUIView, MoneyMainUIMediator>();
            BindUIView<DividendUIView, DividendUIMediator>();
            BindUIView<DividendScrpUIView, DividendScrpUIMediator>();
            BindUIView<AdScrpUIView, AdScrpUIMediator>();
            BindUIView<GetXingScrpUIView, GetXingScrpUIMediator>();
        }
    }
}
