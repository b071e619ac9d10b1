// Stand-in for Unity's immediate-mode GUI: draws nothing; keeps what GUILayout.Button needs to return true in the OnGUI pass after the host pressed its label (Engine.PressGUIButton).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        // The label pressed for the next pass, the one pressed in the pass under way, and the button labels drawn since that pass began.
        static string s_pressed, s_pressing;
        static readonly HashSet<string> s_drawn = new HashSet<string>();

        public static void Box(Rect position, string text) { }

        internal static bool Draw(string text)
        {
            s_drawn.Add(text);
            return text == s_pressing;
        }

        internal static bool Press(string text)
        {
            if (!s_drawn.Contains(text)) return false;
            s_pressed = text;
            return true;
        }

        internal static void BeginPass()
        {
            s_pressing = s_pressed;
            s_pressed = null;
            s_drawn.Clear();
        }
    }
}
