// Stand-in for the crash-reporting SDK's Crittersism class: reports nothing.
public static class Crittersism
{
    public static void Init() { }
    public static void Update() { }
}
