/*
 * Base mediator that maps button clicks to actions. Subclasses fill ViewEventTriggerActions and
 * ArrayViewEventTriggerActions, and OnClick looks a clicked listener up first among single
 * buttons, then in the button arrays.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using strange.extensions.mediation.impl;

namespace com.bribevex.Context
{
    /// <summary>
    /// 界面 Mediator 基类：界面的点击信号（OnClickSignal）交给 OnClick，按按钮在事件表里找到并执行对应的动作；按钮数组的动作得到按钮的序号
    /// </summary>
    public abstract class UIMediator : Mediator
    {
        /// <summary>
        /// 按钮 → 点击动作
        /// </summary>
        protected Dictionary<EventTriggerListener, Action> ViewEventTriggerActions;

        /// <summary>
        /// 按钮数组 → 点击动作（参数为被点按钮在数组中的序号）
        /// </summary>
        protected Dictionary<EventTriggerListener[], Action<int>> ArrayViewEventTriggerActions;

        public UISignalManager UISignalManager
        {
            get { return Singleton<UISignalManager>.Instance; }
        }

        public override void OnRegister()
        {
        }

        public override void OnRemove()
        {
        }

        /// <summary>
        /// 界面按钮被点击
        /// </summary>
        public void OnClick(EventTriggerListener listener)
        {
            // Either dictionary may be null, and a listener found in neither table is ignored.
            if (null == listener)
            {
                return;
            }

            Action action;
            if (null != ViewEventTriggerActions && ViewEventTriggerActions.TryGetValue(listener, out action))
            {
                if (null != action)
                {
                    action();
                }
                // A button found in the single-button table stops the search even when its action
                // is null, so it never reaches the array table.
                return;
            }

            if (null == ArrayViewEventTriggerActions)
            {
                return;
            }

            foreach (var pair in ArrayViewEventTriggerActions)
            {
                if (null == pair.Key)
                {
                    continue;
                }

                // Array.IndexOf returns the first match, so tapping the third button of an array
                // passes 2. Arrays are tried in dictionary order, and the first one containing the
                // listener wins.
                int index = Array.IndexOf(pair.Key, listener);
                if (index < 0)
                {
                    continue;
                }

                if (null != pair.Value)
                {
                    pair.Value(index);
                }
                return;
            }
        }
    }
}
