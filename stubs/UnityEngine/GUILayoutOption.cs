// Stand-in for Unity's GUILayoutOption: a layout hint that nothing reads.
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }
}
