/*
 * Sets up the Brick context. On Awake, BrickRoot builds a BrickContext with itself as the view.
 * The context's MapBindings binds the shared BrickSignalManager and BrickModel singletons and
 * BrickStartCommand, then pairs ten UI views with their mediators.
 */
using com.bribevex.Common;
using DG.Tweening;
using UnityEngine;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickContext : SignalMVCSContext<BrickStartSignal>
    {
        public BrickContext(MonoBehaviour view) : base(view)
        { }


        protected override void MapBindings()
        {
            // Hands over the existing singleton instances, so the context shares the same signal
            // manager and model as any other code using those singletons.
            MapBindings<BrickSignalManager, BrickModel, BrickStartCommand>(Common.Singleton<BrickSignalManager>.Instance, Common.Singleton<BrickModel>.Instance);
            // Each BindUIView call links one view type to the mediator type that serves it.
            BindUIView<BrickMainUIView, BrickMainUIMediator>();
            BindUIView<BrickEndUIView, BrickEndUIMediator>();
            BindUIView<BrickGeXingHuaUIView, BrickGeXingHuaUIMediator>();
            BindUIView<BrickLevelUpUIView, BrickLevelUpUIMediator>();
            BindUIView<BrickTableUIView, BrickTableUIMediator>();
            BindUIView<BrickTurntableUIView, BrickTurntableUIMediator>();
            BindUIView<BrickRestartUIView, BrickRestartUIMediator>();
            BindUIView<BrickGetSomethingSuccessUIView, BrickGetSomethingSuccessUIMediator>();
            BindUIView<BrickSettingUIView, BrickSettingUIMediator>();
            BindUIView<BrickUpdateVersionUIView, BrickUpdateVersionUIMediator>();
        }
    }

    public class BrickRoot : ContextRoot<BrickRoot, BrickContext>
    {
        void Awake()
        {
            this.Context = new BrickContext(this);
        }
    }
}
