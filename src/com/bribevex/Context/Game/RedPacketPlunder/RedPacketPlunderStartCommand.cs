/*
 * The context binds this as its start command, but Execute is empty, so starting the context runs
 * no setup of its own.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.command.api;
using strange.extensions.mediation.api;
using strange.extensions.injector.api;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK;

namespace com.bribevex.Context.Game.RedPacketPlunder
{
    public class RedPacketPlunderStartCommand : CommandBase
    {
        public override void Execute()
        {
        }
    }
}
