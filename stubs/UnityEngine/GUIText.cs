// Stand-in for Unity's GUIText: holds its text; draws nothing.
namespace UnityEngine
{
    public class GUIText : Behaviour
    {
        public string text { get; set; }
    }
}
