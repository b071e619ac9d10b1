// Stand-in for Unity's legacy Animation: holds no clips, so what is played ends at once.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public bool isPlaying { get { return false; } }
        public bool Play() { return true; }
        public bool Play(string animation) { return true; }
        public void Stop() { }
    }
}
