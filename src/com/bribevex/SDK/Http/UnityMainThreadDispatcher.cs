/*
 * Lets any thread queue work for the main thread: Enqueue adds actions under a lock, and Update
 * runs everything queued so far once per frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.SDK.Http
{
    /// <summary>
    /// 主线程派发器：网络层把要在主线程做的事（如请求失败的通知）放进队列，在下一帧的 Update 中依次执行
    /// </summary>
    public class UnityMainThreadDispatcher : SingletonMonoBehaviour<UnityMainThreadDispatcher>
    {
        private readonly Queue<Action> _executionQueue = new Queue<Action>();

        /// <summary>
        /// 加入一个在主线程执行的动作（可在任意线程调用）
        /// </summary>
        public void Enqueue(Action action)
        {
            if (action == null)
            {
                return;
            }

            lock (_executionQueue)
            {
                _executionQueue.Enqueue(action);
            }
        }

        private void Update()
        {
            Action[] actions;
            lock (_executionQueue)
            {
                if (_executionQueue.Count == 0)
                {
                    return;
                }

                // The queue is copied and emptied inside the lock and the actions run outside it,
                // so an action that enqueues more does not block; those new actions wait for the
                // next frame.
                actions = _executionQueue.ToArray();
                _executionQueue.Clear();
            }

            foreach (var action in actions)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    // A throwing action is logged, and the remaining actions in the batch still
                    // run.
                    Debug.LogException(e);
                }
            }
        }
    }
}
