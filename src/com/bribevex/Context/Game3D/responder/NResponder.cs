/*
 * Routes string-named events to listeners that take an ArrayList. addEventListener keeps one list
 * per name without duplicates, and dispatchEvent calls the listeners in registration order.
 * Removal works per name and drops every listener of that name at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;

namespace com.bribevex.Context.Game3D.responder
{
    /// <summary>
    /// 3D游戏的事件中心：按事件名注册监听、派发事件（参数为ArrayList）
    /// </summary>
    public class NResponder : Singleton<NResponder>
    {
        private readonly Dictionary<string, List<Action<ArrayList>>> _listeners = new Dictionary<string, List<Action<ArrayList>>>();

        /// <summary>
        /// 注册监听，同一监听重复注册只记一次
        /// </summary>
        public void addEventListener(string type, Action<ArrayList> listener)
        {
            if (string.IsNullOrEmpty(type) || listener == null)
            {
                return;
            }
            List<Action<ArrayList>> list;
            if (!_listeners.TryGetValue(type, out list))
            {
                list = new List<Action<ArrayList>>();
                _listeners.Add(type, list);
            }
            // Delegates compare by method and target, so the same handler added twice is kept once
            // and runs once per dispatch.
            if (!list.Contains(listener))
            {
                list.Add(listener);
            }
        }

        /// <summary>
        /// 移除该事件的全部监听
        /// </summary>
        public void removeEventListener(string type)
        {
            if (string.IsNullOrEmpty(type))
            {
                return;
            }
            // Removing an unknown name does nothing, since Dictionary.Remove just returns false.
            _listeners.Remove(type);
        }

        /// <summary>
        /// 移除所有事件的监听
        /// </summary>
        public void clearEventListener()
        {
            _listeners.Clear();
        }

        /// <summary>
        /// 派发事件，没有监听时什么也不做
        /// </summary>
        public void dispatchEvent(string type, ArrayList args = null)
        {
            if (string.IsNullOrEmpty(type))
            {
                return;
            }
            List<Action<ArrayList>> list;
            if (!_listeners.TryGetValue(type, out list) || list.Count == 0)
            {
                return;
            }
            //监听里可能增删监听，先拷贝一份
            Action<ArrayList>[] listeners = list.ToArray();
            for (int i = 0; i < listeners.Length; i++)
            {
                //派发途中被移除的监听不再调用
                if (!_listeners.TryGetValue(type, out list) || !list.Contains(listeners[i]))
                {
                    continue;
                }
                // A listener added during this dispatch is not in the snapshot, so it first runs
                // on the next dispatch; args, including null, go to each listener unchanged.
                listeners[i](args);
            }
        }
    }
}
