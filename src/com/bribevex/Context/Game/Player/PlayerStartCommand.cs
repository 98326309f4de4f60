/*
 * The Player start command; Execute has an empty body, so running it does no work of its own.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;

namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// Player开始命令
    /// </summary>
    public class PlayerStartCommand : CommandBase
    {
        public override void Execute()
        {
        }
    }
}
