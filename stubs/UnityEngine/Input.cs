// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode: no touches or buttons unless the host (the start or a test) sets them with Input.SetTouches / Input.SetMouse.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public enum KeyCode { None = 0, Escape = 27, E = 101, T = 116 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] s_Touches = new Touch[0];
        static int s_TouchFrame;
        static Vector3 s_MousePosition;
        static bool s_MouseHeld;
        static int s_MouseChangeFrame = -1;
        static KeyCode s_KeyDown;
        static int s_KeyDownFrame = -1;

        /// <summary>The host's key press: the key shows as down in the next frame only (the device's back button is Escape).</summary>
        public static void PressKey(KeyCode key)
        {
            s_KeyDown = key;
            s_KeyDownFrame = Time.frameCount + 1;
        }

        public static bool GetKeyDown(KeyCode key) => key == s_KeyDown && Time.frameCount == s_KeyDownFrame;

        /// <summary>
        /// The host's touches, set between frames: the next frame sees them as given. In the frames after that, as on a device, a touch that Began or Moved is Stationary and one that Ended or was Canceled is gone,
        /// until the host sets the touches again. With no arguments the screen is not touched. As Unity does on a phone, the first touch
        /// also drives the mouse: button 0 is held while it is down, and the mouse is where it is.
        /// </summary>
        public static void SetTouches(params Touch[] touches)
        {
            s_Touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
            s_TouchFrame = Time.frameCount + 1;
            if (s_Touches.Length == 0) SetMouse(s_MousePosition, false);
            else SetMouse(s_Touches[0].position, s_Touches[0].phase != TouchPhase.Ended && s_Touches[0].phase != TouchPhase.Canceled);
        }

        /// <summary>The host's mouse: where it is and whether button 0 is held. A change of the button shows as Down/Up in the next frame only.</summary>
        public static void SetMouse(Vector3 position, bool buttonHeld)
        {
            s_MousePosition = position;
            if (s_MouseHeld == buttonHeld) return;
            s_MouseHeld = buttonHeld;
            s_MouseChangeFrame = Time.frameCount + 1;
        }

        static Touch[] Current()
        {
            if (Time.frameCount <= s_TouchFrame) return s_Touches;
            var list = new List<Touch>();
            foreach (var t in s_Touches)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
                var held = t;
                held.phase = TouchPhase.Stationary;
                list.Add(held);
            }
            return list.ToArray();
        }

        public static int touchCount => Current().Length;
        public static Touch GetTouch(int index) => Current()[index];

        public static Vector3 mousePosition => s_MousePosition;
        public static bool GetMouseButton(int button) => button == 0 && s_MouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_MouseHeld && Time.frameCount == s_MouseChangeFrame;
        public static bool GetMouseButtonUp(int button) => button == 0 && !s_MouseHeld && Time.frameCount == s_MouseChangeFrame;
    }
}
