/*
 * Builds the marquee context's bindings. The base binding ties the signal manager, the model and
 * the start command together. Two explicit binds then route the column signal to
 * GuangBoColumnCommand and the top-notice signal to TopNoticeCommand.
 */
using com.bribevex.Common;
using strange.extensions.command.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// 跑马灯Context入口
    /// </summary>
    public class GuangBoContext : SignalMVCSContext<GuangBoStartSignal>
    {


        #region Construction and Destruction
        public GuangBoContext(MonoBehaviour view) : base(view)
        {

        }
        #endregion

        #region Overrides of ContextBase

        /// <summary>
        /// Both explicit binds read their signals from GuangBoSignalManager.Instance, the same
        /// singleton handed to the base binding, so dispatching those signal objects is what runs
        /// the commands.
        /// </summary>
        protected override void MapBindings()
        {
            //基础信号与命令绑定
            this.MapBindings<GuangBoSignalManager, GuangBoModel, GuangBoStartCommand>(Singleton<GuangBoSignalManager>.Instance, Singleton<GuangBoModel>.Instance);
            //指令绑定
            CommandBinder.Bind(GuangBoSignalManager.Instance.CommandSignalManager.GuangBoColumnSignal).To<GuangBoColumnCommand>();   //显示跑马灯
            CommandBinder.Bind(GuangBoSignalManager.Instance.CommandSignalManager.TopNoticeSignal).To<TopNoticeCommand>();          //推送公告
        }
        #endregion



    }
}
