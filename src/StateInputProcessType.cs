/// <summary>
/// Three outcomes valued 0 to 2, so a default value is Accept.
/// </summary>
public enum StateInputProcessType
{
    Accept,
    Ignore,
    Wait,
}
