/*
 * Creates TaskQueue objects and tracks the grouped ones so that a whole group can be stopped
 * together. The DelayAction and LoopAction helpers build one-step queues and start them at once.
 * Every queue's coroutine runs on one hidden TaskQueueRunner GameObject that survives scene loads;
 * GetRunner creates it on demand and recreates it after it has been destroyed. Queues leave their
 * group list when they finish, are stopped through the group, or are destroyed after a failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 任务队列管理器：延迟执行、条件执行、循环执行，以及按组停止
    /// 所有任务在一个切换场景不销毁的对象的协程上运行，跟随引擎时间
    /// </summary>
    public class TaskQueueManager
    {
        /// <summary>
        /// 运行任务队列协程的常驻对象
        /// </summary>
        internal class TaskQueueRunner : MonoBehaviour
        {
        }

        /// <summary>
        /// Compared with both == and ReferenceEquals in GetRunner to tell "never created" apart
        /// from "destroyed".
        /// </summary>
        private TaskQueueRunner _runner;

        /// <summary>
        /// 组名 - 该组中还在运行的任务队列
        /// </summary>
        private readonly Dictionary<string, List<TaskQueue>> _groupTaskQueues = new Dictionary<string, List<TaskQueue>>();

        /// <summary>
        /// 创建一个任务队列，group 不为空时加入该组
        /// </summary>
        public TaskQueue Create(string group = null)
        {
            var taskQueue = new TaskQueue(this, group);
            // Queues with a null or empty group are not recorded, so StopGroup cannot reach them.
            if (!string.IsNullOrEmpty(group))
            {
                List<TaskQueue> taskQueues;
                if (!_groupTaskQueues.TryGetValue(group, out taskQueues))
                {
                    taskQueues = new List<TaskQueue>();
                    _groupTaskQueues.Add(group, taskQueues);
                }
                // A queue is listed as soon as it is created, even before Start.
                taskQueues.Add(taskQueue);
            }
            return taskQueue;
        }

        /// <summary>
        /// 延迟一段时间后执行
        /// </summary>
        public void DelayAction(Action action, float delayTime, string group = null)
        {
            DelayAction(null, action, delayTime, group);
        }

        /// <summary>
        /// 立即执行开始动作，延迟一段时间后执行结束动作
        /// </summary>
        public void DelayAction(Action startAction, Action endAction, float delayTime, string group = null)
        {
            // The delay is captured once, and the end action runs once that many seconds of scaled
            // time have passed.
            Create(group).AddTaskQueue(startAction, endAction, () => delayTime, null).Start();
        }

        /// <summary>
        /// 立即执行开始动作，等条件成立后执行结束动作
        /// </summary>
        public void DelayAction(Action startAction, Action endAction, Func<bool> condition, string group = null)
        {
            // The end action runs in the first frame where the condition returns true, which may
            // be the current frame.
            Create(group).AddTaskQueue(startAction, endAction, null, condition).Start();
        }

        /// <summary>
        /// 每隔一段时间执行一次，直到所在的组被停止
        /// </summary>
        /// <param name="isExecuteImmediately">是否立即先执行一次</param>
        public void LoopAction(Action action, float intervalTime, bool isExecuteImmediately, string group)
        {
            // A loopCount of 0 means the action repeats until its group is stopped.
            LoopAction(action, () => intervalTime, isExecuteImmediately, group, 0);
        }

        /// <summary>
        /// 每隔一段时间（每次重新取间隔）执行一次，共执行 loopCount 次（小于等于0为无限次），或直到所在的组被停止
        /// </summary>
        /// <param name="isExecuteImmediately">是否立即先执行一次</param>
        public void LoopAction(Action action, Func<float> intervalTimeFunc, bool isExecuteImmediately, string group, int loopCount)
        {
            var taskQueue = Create(group);
            // With an interval of 2 and immediate execution, the action runs at 0, 2, 4 and so on.
            // Otherwise it runs at 2, 4, 6 and so on.
            if (isExecuteImmediately)
            {
                taskQueue.AddTaskQueue(action, null, intervalTimeFunc, null);
            }
            else
            {
                taskQueue.AddTaskQueue(null, action, intervalTimeFunc, null);
            }
            taskQueue.SetLoop(loopCount);
            taskQueue.Start();
        }

        /// <summary>
        /// 停止一个组里所有的任务
        /// </summary>
        public void StopGroup(string group)
        {
            if (string.IsNullOrEmpty(group))
            {
                return;
            }
            List<TaskQueue> taskQueues;
            if (!_groupTaskQueues.TryGetValue(group, out taskQueues))
            {
                return;
            }
            // The entry is removed before stopping, so a later Create with the same name starts a
            // new list.
            _groupTaskQueues.Remove(group);
            foreach (var taskQueue in taskQueues)
            {
                taskQueue.Stop();
            }
        }

        /// <summary>
        /// 立即销毁一个任务队列：停止执行，并从所在的组移除
        /// </summary>
        public void DestroyObjectImmediately(TaskQueue taskQueue)
        {
            if (null == taskQueue)
            {
                return;
            }
            // Stopping first ends the coroutine, and the queue then leaves its group so it is not
            // tracked any longer.
            taskQueue.Stop();
            RemoveFromGroup(taskQueue);
        }

        internal Coroutine StartTaskQueueCoroutine(IEnumerator routine)
        {
            return GetRunner().StartCoroutine(routine);
        }

        internal void StopTaskQueueCoroutine(Coroutine coroutine)
        {
            if (null != _runner)
            {
                _runner.StopCoroutine(coroutine);
            }
        }

        internal void OnTaskQueueFinished(TaskQueue taskQueue)
        {
            RemoveFromGroup(taskQueue);
        }

        private void RemoveFromGroup(TaskQueue taskQueue)
        {
            if (string.IsNullOrEmpty(taskQueue.Group))
            {
                return;
            }
            List<TaskQueue> taskQueues;
            if (!_groupTaskQueues.TryGetValue(taskQueue.Group, out taskQueues))
            {
                return;
            }
            // An empty list is dropped so that finished groups do not stay in the dictionary.
            taskQueues.Remove(taskQueue);
            if (0 == taskQueues.Count)
            {
                _groupTaskQueues.Remove(taskQueue.Group);
            }
        }

        /// <summary>
        /// 确保常驻对象存在（任务队列开始前调用）
        /// </summary>
        internal TaskQueueRunner GetRunner()
        {
            if (null == _runner)
            {
                // Unity's == treats a destroyed object as null, while ReferenceEquals does not, so
                // this branch runs only when a runner existed and has been destroyed.
                if (!ReferenceEquals(null, _runner))
                {
                    // 常驻对象已被销毁（引擎重新开始），原来在运行的协程都已随之结束
                    var stoppedTaskQueues = new List<TaskQueue>();
                    // Only grouped queues can be found here, because ungrouped ones are not kept
                    // in the dictionary.
                    foreach (var taskQueues in _groupTaskQueues.Values)
                    {
                        foreach (var taskQueue in taskQueues)
                        {
                            if (taskQueue.IsRunning)
                            {
                                stoppedTaskQueues.Add(taskQueue);
                            }
                        }
                    }
                    // Running queues are collected first, because DestroyObjectImmediately removes
                    // entries from the lists and the dictionary being enumerated above.
                    foreach (var taskQueue in stoppedTaskQueues)
                    {
                        DestroyObjectImmediately(taskQueue);
                    }
                }

                var go = new GameObject("TaskQueueManager");
                // Keeps the runner, and so every queue's coroutine, alive across scene loads.
                UnityEngine.Object.DontDestroyOnLoad(go);
                _runner = go.AddComponent<TaskQueueRunner>();
            }
            return _runner;
        }
    }
}
