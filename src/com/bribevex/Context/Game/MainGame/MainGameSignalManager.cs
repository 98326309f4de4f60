/*
 * Declares the main-game start signal and the signal manager singleton, which splits its signals
 * into command, view and service groups. Only ViewManager declares any: two argument-free signals
 * and a red-packet refresh carrying RedPacketButtonParameter. The fields are readonly, so
 * subscribers always attach to the same signal instances.
 */
using strange.extensions.signal.impl;
using com.bribevex.Common;
using com.bribevex.Context.Game.Ball;
using UnityEngine;

namespace com.bribevex.Context.Game.MainGame
{
    public class MainGameStartSignal : Signal { }

    public class MainGameSignalManager : Singleton<MainGameSignalManager> {
        public readonly CommandManager CommandSignalManager = new CommandManager();
        public readonly ViewManager ViewSignalManager = new ViewManager();
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();

        public class CommandManager { }

        public class ViewManager {
            public readonly Signal TurnTableSignal = new Signal();
            public readonly Signal BallRefreshPhoneSignal = new Signal();
            public readonly Signal<RedPacketButtonParameter> MainGameMainUIRedPacketRefreshSignal = new Signal<RedPacketButtonParameter>();
        }

        public class ServiceManager { }

    }

}
