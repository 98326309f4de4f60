/*
 * Abstract command bases for the main game that give subclasses the injected model, signal manager
 * and IGSService; the message-handling variant also receives its message content as a plain
 * object.
 */
using strange.extensions.command.impl;

namespace com.bribevex.Context.Game.MainGame {
    public abstract class MainGameBaseCommand : CommandBase {

        [Inject]
        public MainGameModel Model { get; set; }

        [Inject]
        public MainGameSignalManager SignalManager { get; set; }
        [Inject]
        public IGSService Service { get; set; }
    }

    public abstract class MainGameBaseMessageHandleCommand : MainGameBaseCommand, IMessageHandleCommand {

        [Inject]
        public object MessageContent { get; set; }
    }

}
