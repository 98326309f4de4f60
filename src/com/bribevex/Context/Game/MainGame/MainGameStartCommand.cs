/*
 * Start command type handed to the context's bindings; its Execute body is empty.
 */
using strange.extensions.command.impl;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.MainGame {
    public class MainGameStartCommand : CommandBase {
        public override void Execute()
        {
        }
    }
}
