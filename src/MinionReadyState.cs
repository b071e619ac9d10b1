/*
 * Idle until the player comes near. Each update compares x positions only, and moves to Patrol
 * once the minion is PatrolStartRange or less ahead of the current character. E.g. x 50 vs 42 with
 * range 10 gives 8, so patrol starts.
 */
using UnityEngine;

public class MinionReadyState : AMinionState
{
    public MinionReadyState() : base(MinionStateType.ready)
    {
    }

    protected override void OnUpdate()
    {
        Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
        // With no current character the minion just waits.
        if (null == character)
        {
            return;
        }

        // X값만 사용한다.
        float distance = Owner.transform.position.x - character.transform.position.x;

        if (distance <= Owner.DataController.PatrolStartRange)
        {
            // 정찰 시작
            ReplaceState(new MinionPatrolState());
            return;
        }
    }
}
