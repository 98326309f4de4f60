using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.command.api;
using strange.extensions.mediation.api;
using com.bribevex.Message.Proto;
using com.bribevex.Message.Proto.Game;

namespace com.bribevex.Context.Game.RedPacketPlunder
{
    public abstract class RedPacketPlunderBaseMessageHandleCommand : RedPacketPlunderBaseCommand, IMessageHandleCommand
    {
        [Inject]
        public object MessageContent { get; set; }
    }
}
