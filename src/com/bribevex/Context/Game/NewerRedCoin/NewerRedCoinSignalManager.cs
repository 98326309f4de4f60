/*
 * Groups the feature's signals into command, view and service holders on one shared singleton;
 * only the view holder has signals. The model and screens dispatch through ViewSignalManager to
 * ask listening screens to refresh numbers, red dots or reward effects.
 */
using com.bribevex.Common;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class NewerRedCoinSignalManager : Singleton<NewerRedCoinSignalManager>
    {
        public readonly CommandManager CommandSignalManager = new CommandManager();
        public readonly ViewManager ViewSignalManager = new ViewManager();
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();

        public class CommandManager
        {

        }

        public class ViewManager
        {
            public Signal<long> TowerMainRedPacketMoneySignal = new Signal<long>();
            public Signal RefreshTenSignSignal = new Signal();
            public Signal RefreshSevenSignSignal = new Signal();
            public Signal RefreshWalletInfoSignal = new Signal();
            public Signal RefreshWalletTenVideoSignal = new Signal();
            public Signal RefreshPlanViewSignal = new Signal();
            public Signal RefreshWorkViewSignal = new Signal();
            public Signal RefreshSignRedDotSignal = new Signal();
            public Signal RefreshWalletRedDotSignal = new Signal();
            public Signal RefreshTiXianRedDotSignal = new Signal();
            /// <summary>
            /// NewerRedCoinModel dispatches this each time the free count is set or added to, just
            /// before it saves.
            /// </summary>
            public Signal RefreshFreeRedDotSignal = new Signal();
            /// <summary>
            /// NewerRedCoinModel dispatches this each time the video count is set or added to, just
            /// before it saves.
            /// </summary>
            public Signal RefreshVideoRedDotSignal = new Signal();
            public Signal RefreshCashListSignal = new Signal();
            /// <summary>
            /// These carry an int to listeners along with the refresh request.
            /// </summary>
            public Signal<int> RefreshFreeRecRedSignal = new Signal<int>();
            public Signal<int> RefreshVideoRecRedSignal = new Signal<int>();
            public Signal RefreshTiXianTab1Signal = new Signal();
            public Signal RefreshTiXianTab2Signal = new Signal();
            public Signal<int> PlanRewardEffectSignal = new Signal<int>();
            public Signal<int> WorkRewardEffectSignal = new Signal<int>();
            public Signal RefreshTiXianClockIn = new Signal();
            public Signal GuideClickEventSignal = new Signal();
        }

        public class ServiceManager
        {


        }
    }
}
