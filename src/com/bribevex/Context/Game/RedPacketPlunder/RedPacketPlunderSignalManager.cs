/*
 * Singleton that groups the plunder signals into command, view and service sets. Only the view set
 * declares signals: two int signals, one to refresh the plunder count and one to refresh the
 * notice display. The command and service sets are empty.
 */
using strange.extensions.signal.impl;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.RedPacketPlunder
{
    public class RedPacketPlunderSignalManager : Singleton<RedPacketPlunderSignalManager>
    {
        public readonly CommandManager CommandSignalManager = new CommandManager();
        public readonly ViewManager ViewSignalManager = new ViewManager();
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();

        public class CommandManager
        {
        }

        public class ViewManager
        {
            /// <summary>
            /// 刷新抢夺次数
            /// </summary>
            public readonly Signal<int> RefreshHongBaoQiangDuoInfoSignal = new Signal<int>();

            /// <summary>
            /// 刷新抢夺
            /// </summary>
            public readonly Signal<int> RefreshNoticeInfoSignal = new Signal<int>();
        }

        public class ServiceManager
        {
        }
    }
}
