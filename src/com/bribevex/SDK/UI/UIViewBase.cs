/*
 * Queues registration work for a view until its Start runs. Actions added before Start wait in a
 * list, and actions added after Start run at once. Start drains the queue before base.Start, so
 * queued actions run before the view registers with its context.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using strange.extensions.mediation.impl;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 界面基类：StrangeIoC 的 View，在 Start 时向自己的上下文注册（注入、[PostConstruct]、Mediator.OnRegister）。
    /// 注入时创建的元素视图（UIElementView）在注册之前、界面已激活时调用 OnRegister
    /// </summary>
    public abstract class UIViewBase : View
    {
        private readonly List<Action> _registerActions = new List<Action>();

        private bool _isStarted;

        /// <summary>
        /// 加入界面启动时要执行的注册；界面已启动则立即执行
        /// </summary>
        public void AddRegisterActions(IEnumerable<Action> registerActions)
        {
            _registerActions.AddRange(registerActions);
            if (_isStarted)
            {
                RunRegisterActions();
            }
        }

        protected override void Start()
        {
            _isStarted = true;
            RunRegisterActions();
            base.Start();
        }

        private void RunRegisterActions()
        {
            // The queue is copied and cleared first, so an action that adds more actions does not
            // change the list being looped over. Those new actions run at once, because _isStarted
            // is already true.
            var registerActions = _registerActions.ToArray();
            _registerActions.Clear();
            foreach (var registerAction in registerActions)
            {
                try
                {
                    registerAction();
                }
                catch (Exception e)
                {
                    // A failing action is logged and the rest still run.
                    LogManager.LogException(e);
                }
            }
        }
    }
}
