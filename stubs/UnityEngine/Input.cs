// Stand-in for Unity's Input: no devices; a host or test sets the state (SetKey, SetMouseButton,
// SetButton, mousePosition, SetTouches) and the player loop calls NextFrame at the end of every
// frame, which ends the "down"/"up" of that frame and moves touches on (Began/Moved become
// Stationary, Ended/Canceled go away).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<string> Held = new HashSet<string>();
        static readonly HashSet<string> Down = new HashSet<string>();
        static readonly HashSet<string> Up = new HashSet<string>();
        static Touch[] _touches = new Touch[0];

        public static Vector3 mousePosition { get; set; }

        public static Touch[] touches { get { return (Touch[])_touches.Clone(); } }

        public static bool GetKey(KeyCode key) { return Held.Contains("k" + key); }
        public static bool GetKeyDown(KeyCode key) { return Down.Contains("k" + key); }
        public static bool GetMouseButton(int button) { return Held.Contains("m" + button); }
        public static bool GetMouseButtonDown(int button) { return Down.Contains("m" + button); }
        public static bool GetMouseButtonUp(int button) { return Up.Contains("m" + button); }
        public static bool GetButtonDown(string buttonName) { return Down.Contains("b" + buttonName); }
        public static bool GetButtonUp(string buttonName) { return Up.Contains("b" + buttonName); }

        public static void SetKey(KeyCode key, bool pressed) { Set("k" + key, pressed); }
        public static void SetMouseButton(int button, bool pressed) { Set("m" + button, pressed); }
        public static void SetButton(string buttonName, bool pressed) { Set("b" + buttonName, pressed); }
        public static void SetTouches(params Touch[] touches) { _touches = touches ?? new Touch[0]; }

        static void Set(string control, bool pressed)
        {
            if (pressed ? Held.Add(control) : Held.Remove(control)) (pressed ? Down : Up).Add(control);
        }

        public static void NextFrame()
        {
            Down.Clear();
            Up.Clear();
            List<Touch> next = new List<Touch>();
            foreach (Touch t in _touches)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
                Touch moved = t;
                moved.phase = TouchPhase.Stationary;
                next.Add(moved);
            }
            _touches = next.ToArray();
        }
    }
}
