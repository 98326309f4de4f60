/*
 * Groups the activity signals into command, view and service sets on one shared instance; screens,
 * the model and helper components dispatch and listen through it.
 */
using com.bribevex.Activity;
using com.bribevex.Common;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Activity
{
    public class ActivitySignalManager : Singleton<ActivitySignalManager>
    {
        /// <summary>
        /// The command and service sets are empty; all activity signals defined here live in
        /// ViewSignalManager.
        /// </summary>
        public readonly CommandManager CommandSignalManager = new CommandManager();

        public readonly ViewManager ViewSignalManager = new ViewManager();

        public readonly ServiceManager ServiceSignalManager = new ServiceManager();

        public class CommandManager
        {
          
        }

        public class ViewManager
        {
            public readonly Signal NewerAwardSignal = new Signal();
            public readonly Signal<long> RefreshRentTimeSignal = new Signal<long>();//刷新租赁时间
            public readonly Signal<int>  RefreshRentVideoTimeSignal = new Signal<int>();//刷新视频时间
            public readonly Signal RefreshMoenySignal = new Signal();
            /// <summary>
            /// Typed signals carry a payload to their listeners, such as a daily bonus or a phone
            /// draw result for the chip turntable.
            /// </summary>
            public readonly Signal<GCDailyBonus> DividSetItemSignal = new Signal<GCDailyBonus>();
            public readonly Signal<int>  RefreshChipDailySignSignal = new Signal<int>();
            public readonly Signal<GCPhoneDraw> StartChipTurnSignal = new Signal<GCPhoneDraw>();
            public readonly Signal ServerGiftIconSignal = new Signal();
            /// <summary>
            /// The OneDraw signals here are dispatched by OneDrawPlayPai.
            /// </summary>
            public readonly Signal OneDrawSetPaiSignal = new Signal();
            public readonly Signal OneDrawOpenPaiSignal = new Signal();
            public readonly Signal MoneyRefreshSignal = new Signal();
            public readonly Signal OneDrawPlayPaiSignal = new Signal();
            public readonly Signal<float> RedPacketRefreshSignal = new Signal<float>();

        }

        public class ServiceManager
        {
            
        }

        
    }
}
