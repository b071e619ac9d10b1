// Stand-in for Unity's GUISkin: a look for the immediate-mode GUI, which draws nothing here.
namespace UnityEngine
{
    public class GUISkin
    {
    }
}
