/*
 * Creates context root objects and keeps a registry of their models, which TickModel advances.
 * StartContext registers the model before AddComponent runs the root's Awake, so the model is
 * already listed by then.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Context
{
    /// <summary>
    /// 启动各个上下文，并管理它们的Model
    /// </summary>
    public static class ContextUtils
    {
        private static readonly List<IModelSingleton> s_ModelSingletons = new List<IModelSingleton>();

        public static IList<IModelSingleton> AllModelSingletons
        {
            // Returns a fresh array, so callers cannot change the registry through it.
            get { return s_ModelSingletons.ToArray(); }
        }

        public static TRoot StartContext<TRoot>() where TRoot : MonoBehaviour
        {
            return StartContext<TRoot>(null, null);
        }

        public static TRoot StartContext<TRoot>(Transform parent, IModelSingleton model) where TRoot : MonoBehaviour
        {
            if (null != model && !s_ModelSingletons.Contains(model))
            {
                s_ModelSingletons.Add(model);
            }

            var go = new GameObject(typeof(TRoot).Name);
            if (null != parent)
            {
                go.transform.SetParent(parent, false);
            }
            return go.AddComponent<TRoot>();
        }

        public static void TickModel(float deltaTimeInSecond)
        {
            // Ticks over a snapshot so a model may start another context during Tick; a model
            // added that way is first ticked on the next call.
            foreach (var model in s_ModelSingletons.ToArray())
            {
                model.Tick(deltaTimeInSecond);
            }
        }
    }
}
