/*
 * Base command for this context that receives the message payload through property injection,
 * typed only as object.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.command.api;
using strange.extensions.mediation.api;

namespace com.bribevex.Context.Game.RedPacketPlunder
{
    public abstract class RedPacketPlunderBaseMessageHandleCommand : RedPacketPlunderBaseCommand, IMessageHandleCommand
    {
        [Inject]
        public object MessageContent { get; set; }
    }
}
