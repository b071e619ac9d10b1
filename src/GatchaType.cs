/// <summary>
/// none (an empty slot, compared with 0) and None are one value. Enum.GetValues visits 0 twice;
/// the pool skips the repeated group name.
/// </summary>
public enum GatchaType
{
    none = 0,
    None = none,
    KeepHero,
    KeepInvincible,
    KeepMagnetic,
    MoreCoin,
    RunDeath,
    SAGaugeCharge,
    SAGaugeHero,
    ObstacleSA,
    MostCoin,
    ObstacleCoin,
}
