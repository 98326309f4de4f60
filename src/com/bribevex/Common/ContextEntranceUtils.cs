/*
 * Holds the program's entry info and runs coroutines that must not depend on any UI object, using
 * a hidden host object that is created on first use and survives scene loads.
 */
using System.Collections;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 程序入口的信息，以及不依附于界面的协程
    /// </summary>
    public static class ContextEntranceUtils
    {
        private class CoroutineRunner : MonoBehaviour
        {
        }

        private static CoroutineRunner s_Runner;

        public static Entrance Entrance { get; set; }

        public static MonoBehaviour EntranceRoot { get; set; }

        public static bool CanShellDestory { get; set; }

        public static Coroutine StaticStartCoroutine(IEnumerator routine)
        {
            // Unity's overloaded null check also matches a destroyed host, so a new one is created
            // after the old one is gone.
            if (null == s_Runner)
            {
                var go = new GameObject("ContextEntranceCoroutine");
                Object.DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<CoroutineRunner>();
            }
            return s_Runner.StartCoroutine(routine);
        }
    }
}
