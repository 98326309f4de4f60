// Stand-in for UnityEngine.EventSystems.EventSystem: the current event system, the pointers it is tracking, and Tap, which delivers a tap on an object the way Unity's touch input module does.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();
        readonly Dictionary<int, PointerEventData> m_Pointers = new Dictionary<int, PointerEventData>();

        /// <summary>The pointer id a tap uses: the first finger, as on a phone.</summary>
        const int k_TapPointerId = 0;

        public static EventSystem current => s_EventSystems.Count > 0 ? s_EventSystems[0] : null;

        void OnEnable() => s_EventSystems.Add(this);
        void OnDisable() { s_EventSystems.Remove(this); m_Pointers.Clear(); }

        /// <summary>Whether the pointer is down over an object that the event system delivered it to.</summary>
        public bool IsPointerOverGameObject(int pointerId) => m_Pointers.TryGetValue(pointerId, out var data) && data.pointerEnter != null;

        /// <summary>
        /// A tap (press and release of one finger) on the target, as Unity's touch input module delivers it when the
        /// target is the object under the finger: pointer down goes to the first object up the parent chain that
        /// handles it; the pressed object is that one, or else the first that handles a click; it gets pointer up;
        /// then the click, when it is also the click handler of the target. The target must be active and not under
        /// a CanvasGroup that blocks raycasts off. Tells whether any handler got the tap.
        /// </summary>
        public static bool Tap(GameObject target)
        {
            if (target == null || !target.activeInHierarchy || !BlocksRaycasts(target)) return false;
            var system = current;
            var position = (Vector2)target.transform.position;
            var data = new PointerEventData(system)
            {
                pointerId = k_TapPointerId,
                position = position,
                pressPosition = position,
                pointerEnter = target,
                eligibleForClick = true,
                clickCount = 1,
                button = PointerEventData.InputButton.Left,
            };
            if (system != null) system.m_Pointers[data.pointerId] = data;
            try
            {
                var pressed = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
                bool handled = pressed != null;
                if (pressed == null) pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
                data.pointerPress = pressed;

                handled |= ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
                var clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
                if (data.pointerPress == clickHandler && data.eligibleForClick)
                    handled |= ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);

                data.eligibleForClick = false;
                data.pointerPress = null;
                return handled;
            }
            finally
            {
                if (system != null) system.m_Pointers.Remove(data.pointerId);
                data.pointerEnter = null;
            }
        }

        /// <summary>A graphic under a CanvasGroup with blocksRaycasts off is not hit.</summary>
        static bool BlocksRaycasts(GameObject target)
        {
            for (var t = target.transform; t != null; t = t.parent)
                foreach (var group in t.GetComponents<CanvasGroup>())
                {
                    if (!group.isActiveAndEnabled) continue;
                    if (!group.blocksRaycasts) return false;
                }
            return true;
        }
    }
}
