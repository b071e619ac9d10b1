/// <summary>
/// Lists three obstacle kinds, valued 0, 1 and 2 in declaration order.
/// </summary>
public enum ObstacleType
{
    Distance_FallingFire,
    Trigger_TeslaField,
    Firing_Rocket1,
}
