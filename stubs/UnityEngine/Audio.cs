// Stand-in for Unity's AudioSource: a component that plays no sound.
namespace UnityEngine
{
    public class AudioSource : Behaviour { }
}
