/// <summary>
/// Idle (MyUIInit) and Ready (MyUILogo) are each compared with an unset field, so both are 0.
/// </summary>
public enum LatchState
{
    Idle = 0,
    Ready = 0,
    Executing = 1,
}
