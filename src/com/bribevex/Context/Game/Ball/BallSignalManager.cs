/*
 * Holds the ball screens' shared signals in one singleton, grouped into command, view and service
 * holders. Views and mediators reach the signals through Singleton<BallSignalManager>.Instance and
 * dispatch or listen on them without referring to each other. In this code the level-up view
 * dispatches BallSetPanelProgressSignal and BallSetPanelScaleSignal, and the reward result
 * mediator dispatches BallTurnSetGoldSignal.
 */
namespace com.bribevex.Context.Game.Ball
{
    using com.bribevex.Common;
    using static com.bribevex.Context.UI.OpenUICommand;
    using com.bribevex.SDK;
    using strange.extensions.signal.impl;

    //BallUI整体信号管理类
    public class BallSignalManager : Singleton<BallSignalManager>
    {
        /// <summary>
        /// Each holder is readonly and created once with the singleton. Listeners added to a signal
        /// stay attached until they are removed.
        /// </summary>
        public readonly CommandManager CommandSignalManager = new CommandManager();

        public readonly ViewManager ViewSignalManager = new ViewManager();

        public readonly ServiceManager ServiceSignalManager = new ServiceManager();

        /// <summary>
        /// A top-level signal that carries an int, kept outside the three holders.
        /// </summary>
        public readonly Signal<int> ShowDoubleClickSignal = new Signal<int>();

        /// <summary>
        /// Has no members. It groups the command-side signals.
        /// </summary>
        public class CommandManager
        {
        }

        /// <summary>
        /// The view-side signals. Several carry a payload: a bool state, a float scale or amount, a
        /// pair of floats, or a RedPacketButtonParameter. A listener must match the signal's type
        /// arguments.
        /// </summary>
        public class ViewManager
        {
            public readonly Signal BallMainUIRefreshSignal = new Signal();

            public readonly Signal<RedPacketButtonParameter> BallMainUIRedPacketRefreshSignal = new Signal<RedPacketButtonParameter>();

            public readonly Signal<bool> BallSetPanelStateSignal = new Signal<bool>();

            public readonly Signal BallSetPanelProgressSignal = new Signal();

            public readonly Signal BallSetPanelScoreSignal = new Signal();

            public readonly Signal BallSetPanelBallNumSignal = new Signal();

            public readonly Signal BallSetPanelCoinSignal = new Signal();

            public readonly Signal<bool> BallSetPanelBeginnerGuidSignal = new Signal<bool>();

            /// <summary>
            /// The level-up view dispatches 0.7f here when it opens the table unlock UI.
            /// </summary>
            public readonly Signal<float> BallSetPanelScaleSignal = new Signal<float>();

            public readonly Signal BallTurnSetGoldSignal = new Signal();

            /// <summary>
            /// Carries two float values to its listeners.
            /// </summary>
            public readonly Signal<float,float> BallTurnStartLotterySignal = new Signal<float, float>();

            public readonly Signal<float> BallMoenyRefreshSignal = new Signal<float>();

            public readonly Signal BallRefreshPhoneSignal = new Signal();

            public readonly Signal<float> IdiomMainRedPacketMoneySignal = new Signal<float>();

            public readonly Signal<bool> SetSignInRedPointSignal = new Signal<bool>();

            public readonly Signal TurnTableSignal = new Signal();
        }

        /// <summary>
        /// Has no members. It groups the service-side signals.
        /// </summary>
        public class ServiceManager
        {
        }
    }
}
