/*
 * Holds the battle's signals, grouped into command, view and service managers that are created
 * once per BattleSignalManager; only the view group has signals. Every signal field is readonly,
 * so a listener added by one mediator and a dispatch from another meet on the same instance for as
 * long as the manager lives. For example, the reward screen dispatches BallTurnSetGoldSignal, and
 * the level-up mediator listens on BallLevelUpSignal.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.context.impl;
using com.bribevex.SDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using strange.extensions.command.impl;

namespace com.bribevex.Context.Game.Battle
{
    /// <summary>
    /// Derives from Singleton, yet the battle mediators and views receive it by injection.
    /// </summary>
    public class BattleSignalManager : Singleton<BattleSignalManager>
    {
        /// <summary>
        /// 命令信号管理
        /// </summary>
        public readonly CommandManager CommandSignalManager = new CommandManager();
        /// <summary>
        /// 界面信号管理
        /// </summary>
        public readonly ViewManager ViewSignalManager = new ViewManager();
        /// <summary>
        /// 服务信号管理
        /// </summary>
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();
        
        public class CommandManager
        {
        }
        
        /// <summary>
        /// Typed signals carry their arguments to listeners: BallLevelUpSignal passes two floats,
        /// and BallSetPanelBeginnerGuidSignal passes a bool and an int. Plain Signal fields carry
        /// none.
        /// </summary>
        public class ViewManager
        {
                public readonly Signal BallMainUIRefreshSignal = new Signal();
                public readonly Signal<BattleRedPacketButtonParameter> BallMainUIRedPacketRefreshSignal = new Signal<BattleRedPacketButtonParameter>();
                public readonly Signal<bool> BallSetPanelStateSignal = new Signal<bool>();
                public readonly Signal BallSetPanelProgressSignal = new Signal();
                public readonly Signal BallSetPanelScoreSignal = new Signal();
                public readonly Signal BallSetPanelBallNumSignal = new Signal();
                public readonly Signal BallSetPanelCoinSignal = new Signal();
                public readonly Signal<bool,int> BallSetPanelBeginnerGuidSignal = new Signal<bool,int>();
                public readonly Signal<bool> BallSetPanelShowStatusSignal = new Signal<bool>();
                public readonly Signal BallTurnSetGoldSignal = new Signal();
                public readonly Signal<float,float> BallTurnStartLotterySignal = new Signal<float, float>();
                public readonly Signal<float,float> BallLevelUpSignal = new Signal<float, float>();
                public readonly Signal CommboGoldSignal = new Signal();
                public readonly Signal BrickRedPackGainSignal = new Signal();
                public readonly Signal TurnTableSignal = new Signal();
                public readonly Signal PhoneRewardSignal = new Signal(); 
                public readonly Signal<float> BallMoenyRefreshSignal = new Signal<float>();
                public readonly Signal<bool> BattleSetReStartButtonRaycastSignal = new Signal<bool>();
        }
        
        public class ServiceManager
        {
        }
    }
}
