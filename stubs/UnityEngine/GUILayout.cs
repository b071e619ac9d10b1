// Stand-in for Unity's GUILayout: draws nothing; a button is clicked as GUI.Button is (in the pass after
// the host pressed its label) and text fields keep their text.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Draw(text); }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Space(float pixels) { }
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
    }
}
