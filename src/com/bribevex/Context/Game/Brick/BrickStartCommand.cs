/*
 * Start command given to the Brick context's bindings; its Execute does nothing.
 */
using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickStartCommand : CommandBase
    {
        public override void Execute()
        {
        }
    }
}
