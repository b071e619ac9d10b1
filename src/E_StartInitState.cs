/// <summary>
/// Logo is the unset default that MyUIInit handles.
/// </summary>
public enum E_StartInitState
{
    Logo = 0,
    UnityCI,
}
