/*
 * Context for the plunder feature, started by RedPacketPlunderStartSignal. MapBindings passes the
 * singleton signal manager and model to the base binding along with the start command, so injected
 * properties and direct Singleton access reach the same instances. It then pairs the main, battle
 * and notice views with their mediators.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.command.api;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.RedPacketPlunder
{
    public class RedPacketPlunderContext : SignalMVCSContext<RedPacketPlunderStartSignal>
    {
        public RedPacketPlunderContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void MapBindings()
        {
            MapBindings<RedPacketPlunderSignalManager, RedPacketPlunderModel, RedPacketPlunderStartCommand>(
                Singleton<RedPacketPlunderSignalManager>.Instance, Singleton<RedPacketPlunderModel>.Instance);

            BindUIView<RedPacketPlunderMainUIView, RedPacketPlunderMainUIMediator>();

            BindUIView<RedPacketPlunderBattleUIView, RedPacketPlunderBattleUIMediator>();

            BindUIView<RedPacketPlunderNoticeUIView, RedPacketPlunderNoticeUIMediator>();
        }
    }
}
