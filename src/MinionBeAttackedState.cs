/// <summary>
/// Passing state for one hit: on entry it lowers HP once and moves straight on, to death at zero or
/// below, otherwise to knockback.
/// </summary>
public class MinionBeAttackedState : AMinionState
{
    public MinionBeAttackedState() : base(MinionStateType.beAttacked)
    {
    }

    protected override void OnRun()
    {
        int hp = Owner.InfoController.DecreaseHp();
        if (hp <= 0)
        {
            ReplaceState(new MinionBeAttackedDeathState());
        }
        else
        {
            ReplaceState(new MinionKnockbackState());
        }
    }
}
