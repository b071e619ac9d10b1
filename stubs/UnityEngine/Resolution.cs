// Stand-in for Unity's Resolution: a screen size in pixels.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }
}
