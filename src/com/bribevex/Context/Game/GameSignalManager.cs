/*
 * A singleton that groups the game's signals into command, view and service holders, each created
 * once in a readonly field.
 */
using UnityEngine;
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game
{
    public class ClickSignal : Signal<EventTriggerListener> { }
    public class GameSignalManager : Singleton<GameSignalManager>
    {
        public readonly CommandManager CommandSignalManager = new CommandManager();
        public readonly ViewManager ViewSignalManager = new ViewManager();
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();

        public class CommandManager
        {

        }
        public class ViewManager
        {
        }

        /// <summary>
        /// Holds the signal that carries SendCGMessageCommand parameters; the command and view
        /// holders declare nothing.
        /// </summary>
        public class ServiceManager
        {
            //发送消息
            public readonly Signal<SendCGMessageCommand.CommandParam> SendCGMessageSignal = new Signal<SendCGMessageCommand.CommandParam>();
        }
    }
}
