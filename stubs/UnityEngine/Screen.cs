// Stand-in for Unity's Screen: a fixed desktop window of 1280x720 that SetResolution may change.
namespace UnityEngine
{
    public static class Screen
    {
        static int _width = 1280;
        static int _height = 720;

        public static int width { get { return _width; } }
        public static int height { get { return _height; } }

        public static Resolution currentResolution { get { return new Resolution { width = _width, height = _height }; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            _width = width;
            _height = height;
        }
    }
}
