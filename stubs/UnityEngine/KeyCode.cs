// Stand-in for Unity's KeyCode: the keys the game polls.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Menu = 319,
    }
}
