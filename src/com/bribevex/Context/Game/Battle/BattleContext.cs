/*
 * Sets up the battle context. It binds the shared signal manager and model together with the start
 * command type, and pairs each battle UI view with its mediator type. BattleRoot builds this
 * context, passing its own component in as the view.
 */
using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleContext : SignalMVCSContext<BattleStartSignal>
    {
        public BattleContext(MonoBehaviour view) : base(view)
        {
        }
        
        protected override void MapBindings()
        {
            // Singleton instances are passed here, so every consumer in this context shares the
            // same signal manager and model state.
            MapBindings<BattleSignalManager, BattleModel, BattleStartCommand>(Singleton<BattleSignalManager>.Instance, Singleton<BattleModel>.Instance);
            
            BindUIView<BattleMainUIView, BattleMainUIMediator>();
            BindUIView<BattleEndUIView, BattleEndUIMediator>();
            BindUIView<BattleGeXingHuaUIView, BattleGeXingHuaUIMediator>();
            BindUIView<BattleLevelUpUIView, BattleLevelUpUIMediator>();
            BindUIView<BattleTableUIView, BattleTableUIMediator>();
            BindUIView<BattleTurntableUIView, BattleTurntableUIMediator>();
            BindUIView<BattleRestartUIView, BattleRestartUIMediator>();
            BindUIView<BattleGetSomethingSuccessUIView, BattleGetSomethingSuccessUIMediator>();
            BindUIView<BattleSettingUIView, BattleSettingUIMediator>();
            BindUIView<BattleUpdateVersionUIView, BattleUpdateVersionUIMediator>();
        }
    }
    
    public class BattleRoot : ContextRoot<BattleRoot, BattleContext>
    {
        /// <summary>
        /// Unity calls Awake when the component loads, so the context exists before Start runs.
        /// </summary>
        void Awake() { Context = new BattleContext(this); }
    }
}
