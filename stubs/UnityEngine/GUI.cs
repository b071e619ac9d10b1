// Stand-in for Unity's immediate-mode GUI: draws nothing.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Box(Rect position, string text) { }
    }
}
