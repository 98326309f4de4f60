/*
 * Forwards pointer down, up and click events from Unity's EventSystem to three public delegates.
 * Each delegate is called with this listener's GameObject and the event data. A single enabled
 * flag silences all three without unhooking the delegates.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 事件监听：接收指针的按下、抬起、点击，转给对应的委托；可以关闭事件响应
    /// </summary>
    public class EventTriggerListener : EventTrigger
    {
        /// <summary>
        /// The factory builds one of these from a view's OnClick and shares that instance across
        /// all of the view's listeners.
        /// </summary>
        public delegate void PointerDelegate(GameObject go, PointerEventData eventData);

        /// <summary>
        /// 点击
        /// </summary>
        public PointerDelegate OnClickDelegate;

        /// <summary>
        /// 按下
        /// </summary>
        public PointerDelegate OnDownDelegate;

        /// <summary>
        /// 抬起
        /// </summary>
        public PointerDelegate OnUpDelegate;

        /// <summary>
        /// Starts true, so a freshly added listener forwards events as soon as a delegate is
        /// assigned.
        /// </summary>
        private bool _isEventEnabled = true;

        /// <summary>
        /// 关闭事件响应前各图形的颜色，打开时还原
        /// </summary>
        internal System.Collections.Generic.Dictionary<UnityEngine.UI.Graphic, Color> ColorsBeforeDisabled;

        /// <summary>
        /// 是否响应事件
        /// </summary>
        public bool IsEventEnabled
        {
            get { return _isEventEnabled; }
        }

        /// <summary>
        /// 打开或关闭事件响应：关闭时指针事件被接收但不再转给委托
        /// </summary>
        public void SetEventEnabled(bool isEnabled)
        {
            _isEventEnabled = isEnabled;
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            // Events arriving while disabled or with no delegate are dropped rather than queued;
            // re-enabling does not replay them.
            if (!_isEventEnabled || null == OnDownDelegate)
            {
                return;
            }

            OnDownDelegate(gameObject, eventData);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            if (!_isEventEnabled || null == OnUpDelegate)
            {
                return;
            }

            OnUpDelegate(gameObject, eventData);
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            if (!_isEventEnabled || null == OnClickDelegate)
            {
                return;
            }

            OnClickDelegate(gameObject, eventData);
        }
    }
}
