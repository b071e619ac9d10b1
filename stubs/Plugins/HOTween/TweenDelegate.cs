// Stand-in for HOTween's TweenDelegate (Holoville.HOTween.Core): the callback type of OnComplete and OnStepComplete.
namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

// The game imports this namespace but uses nothing from it.
namespace Holoville.HOTween.Plugins
{
    internal static class PluginsNamespace { }
}
