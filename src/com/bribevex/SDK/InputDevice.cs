/*
 * Persistent singleton that checks Escape in every Update and fires OnEscapeSignal once per press,
 * and reports the screen position of the current pointer.
 */
using com.bribevex.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 输入设备：返回键（Escape）信号与当前触点位置
    /// </summary>
    public class InputDevice : UnitySingletonPersistent<InputDevice>
    {
        /// <summary>
        /// 按下返回键（安卓的返回键即Escape）时派发
        /// </summary>
        public Signal OnEscapeSignal { get; } = new Signal();

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnEscapeSignal.Dispatch();
            }
        }

        /// <summary>
        /// 当前触点的屏幕坐标：有触摸时取第一个触点，否则取鼠标位置
        /// </summary>
        public Vector2 GetPosition()
        {
            // Only touch index 0 is used when several fingers are down; without touches, the
            // Vector2 conversion drops the mouse position's z.
            if (Input.touchCount > 0)
            {
                return Input.GetTouch(0).position;
            }
            return Input.mousePosition;
        }
    }
}
