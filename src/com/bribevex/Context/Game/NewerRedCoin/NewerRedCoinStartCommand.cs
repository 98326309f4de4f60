/*
 * Execute is overridden with an empty body, so running this command does no work of its own.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    /// <summary>
    /// NewerRedCoin开始命令
    /// </summary>
    public class NewerRedCoinStartCommand : CommandBase
    {
        public override void Execute()
        {
        }
    }
}
