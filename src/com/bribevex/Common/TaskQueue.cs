/*
 * Runs an ordered list of steps on a coroutine owned by TaskQueueManager. A step calls its start
 * action, waits a computed delay, waits until a condition holds, and then calls its end action;
 * any of these may be null. Steps are added with chained AddTaskQueue calls, and Start then
 * launches Run, which can repeat the whole list when SetLoop has been called. Any exception from a
 * callback is logged and destroys the queue through the manager. Each step re-checks IsStopped
 * after resuming, so Stop or StopGroup halts it before the next action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 任务队列：按顺序执行的一串步骤
    /// 每一步：先执行开始动作，再等待延迟时间和条件，最后执行结束动作；全部完成后执行 Start 传入的完成回调
    /// 由 TaskQueueManager 创建，在常驻对象的协程上运行（跟随引擎时间）
    /// </summary>
    public class TaskQueue
    {
        /// <summary>
        /// 队列中的一步
        /// </summary>
        private class Task
        {
            public Action StartAction;
            public Action EndAction;
            /// <summary>
            /// Called each time the step runs, so a looping queue can change its interval from one
            /// pass to the next.
            /// </summary>
            public Func<float> DelayTimeFunc;
            public Func<bool> WaitCondition;
        }

        /// <summary>
        /// Provides the runner coroutine, group bookkeeping, and destruction when a callback fails.
        /// </summary>
        private readonly TaskQueueManager _manager;
        private readonly List<Task> _tasks = new List<Task>();
        private Action _completeAction;
        /// <summary>
        /// Kept so that Stop can end the coroutine early.
        /// </summary>
        private Coroutine _coroutine;

        /// <summary>
        /// 是否循环执行，以及循环的次数（小于等于0为无限循环）
        /// </summary>
        private bool _isLoop;
        /// <summary>
        /// Only read when _isLoop is set; 0 or less means no limit.
        /// </summary>
        private int _loopCount;

        internal TaskQueue(TaskQueueManager manager, string group)
        {
            _manager = manager;
            Group = group;
        }

        /// <summary>
        /// 所在的组，可以通过组停止
        /// </summary>
        public string Group { get; private set; }

        /// <summary>
        /// 正在执行
        /// </summary>
        public bool IsRunning { get; private set; }

        /// <summary>
        /// 已被停止（停止后不再执行任何动作）
        /// </summary>
        public bool IsStopped { get; private set; }

        /// <summary>
        /// 添加一步：执行动作，然后等待延迟时间
        /// </summary>
        public TaskQueue AddTaskQueue(Action action, float delayTime)
        {
            // The delay is captured once, so every pass uses the same value.
            return AddTaskQueue(action, null, () => delayTime, null);
        }

        /// <summary>
        /// 添加一步：执行开始动作，等待延迟时间（可空），再等待条件成立（可空），然后执行结束动作
        /// </summary>
        public TaskQueue AddTaskQueue(Action startAction, Action endAction, Func<float> delayTimeFunc, Func<bool> waitCondition)
        {
            _tasks.Add(new Task
            {
                StartAction = startAction,
                EndAction = endAction,
                DelayTimeFunc = delayTimeFunc,
                WaitCondition = waitCondition,
            });
            // Returns this queue so calls can be chained before Start.
            return this;
        }

        /// <summary>
        /// 开始执行队列，全部步骤完成后执行完成回调
        /// </summary>
        public void Start(Action completeAction = null)
        {
            // A queue starts at most once, and a stopped queue cannot be restarted.
            if (IsRunning || IsStopped)
            {
                return;
            }
            _completeAction = completeAction;
            // GetRunner runs before IsRunning is set, because a recreated runner destroys queues
            // already marked as running, and this one must not be among them.
            _manager.GetRunner();
            IsRunning = true;
            _coroutine = _manager.StartTaskQueueCoroutine(Run());
        }

        /// <summary>
        /// 设置为循环执行
        /// </summary>
        internal void SetLoop(int loopCount)
        {
            _isLoop = true;
            _loopCount = loopCount;
        }

        /// <summary>
        /// 立即停止，剩下的步骤和完成回调都不再执行
        /// </summary>
        internal void Stop()
        {
            if (IsStopped)
            {
                return;
            }
            IsStopped = true;
            IsRunning = false;
            if (null != _coroutine)
            {
                _manager.StopTaskQueueCoroutine(_coroutine);
                _coroutine = null;
            }
        }

        private IEnumerator Run()
        {
            // Counts completed passes over the step list, for the loop limit.
            var executedLoopCount = 0;
            while (true)
            {
                // Records whether this pass yielded at all, which decides whether a frame must be
                // yielded before the next pass.
                var hasWaited = false;
                for (int i = 0; i < _tasks.Count; i++)
                {
                    var task = _tasks[i];
                    // A false result means either the action threw and the queue was destroyed, or
                    // the action itself stopped the queue.
                    if (!TryInvoke(task.StartAction))
                    {
                        yield break;
                    }

                    if (null != task.DelayTimeFunc)
                    {
                        float delayTime;
                        if (!TryGetDelayTime(task.DelayTimeFunc, out delayTime))
                        {
                            yield break;
                        }
                        // A delay of zero or less continues within the same frame.
                        if (delayTime > 0)
                        {
                            hasWaited = true;
                            // WaitForSeconds follows scaled game time.
                            yield return new WaitForSeconds(delayTime);
                            if (IsStopped)
                            {
                                yield break;
                            }
                        }
                    }

                    if (null != task.WaitCondition)
                    {
                        // The condition is checked once per frame. A throwing condition returns
                        // false after the queue has been destroyed, and the IsStopped check then
                        // ends the wait.
                        while (!TryCheckCondition(task.WaitCondition))
                        {
                            if (IsStopped)
                            {
                                yield break;
                            }
                            hasWaited = true;
                            yield return null;
                            if (IsStopped)
                            {
                                yield break;
                            }
                        }
                    }

                    if (!TryInvoke(task.EndAction))
                    {
                        yield break;
                    }
                }

                if (!_isLoop)
                {
                    break;
                }
                executedLoopCount++;
                // For example, with loopCount 3 the list runs three times and the loop then falls
                // through to completion.
                if (_loopCount > 0 && executedLoopCount >= _loopCount)
                {
                    break;
                }
                // A pass that never waited would otherwise loop again within the same frame and
                // never give control back.
                if (!hasWaited)
                {
                    // 没有间隔的循环，每帧只执行一次
                    yield return null;
                    if (IsStopped)
                    {
                        yield break;
                    }
                }
            }

            // The queue is cleared and removed from its group before the completion callback runs,
            // so the callback can create or stop queues in the same group without affecting this
            // one.
            IsRunning = false;
            _coroutine = null;
            _manager.OnTaskQueueFinished(this);
            TryInvoke(_completeAction);
        }

        /// <summary>
        /// 执行动作；出错时记录日志并停止队列。返回队列是否可以继续
        /// </summary>
        private bool TryInvoke(Action action)
        {
            if (null != action)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    LogManager.LogException(e);
                    _manager.DestroyObjectImmediately(this);
                    return false;
                }
            }
            // Returning false also covers a queue stopped by the action itself, for example when
            // the action stops its own group.
            return !IsStopped;
        }

        private bool TryGetDelayTime(Func<float> delayTimeFunc, out float delayTime)
        {
            try
            {
                delayTime = delayTimeFunc();
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
                _manager.DestroyObjectImmediately(this);
                delayTime = 0;
                return false;
            }
            // Reports false if the queue was stopped even though the delay was computed without
            // error.
            return !IsStopped;
        }

        private bool TryCheckCondition(Func<bool> condition)
        {
            try
            {
                return condition();
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
                _manager.DestroyObjectImmediately(this);
                // Returning false inside the wait loop is safe because the IsStopped check right
                // after it ends the coroutine.
                return false;
            }
        }
    }
}
