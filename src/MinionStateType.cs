/// <summary>
/// Minion states from none (0) through movement, knockback and death.
/// </summary>
public enum MinionStateType
{
    none = 0,
    ready,
    patrol,
    detect,
    run,
    knockback,
    beAttacked,
    beAttackedDeath,
    blockDeath,
    fallDeath,
}
