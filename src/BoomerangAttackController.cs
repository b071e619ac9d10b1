/*
 * Rearms the owner whenever Stop ends an attack, then runs the base stop handling.
 */
using UnityEngine;

public class BoomerangAttackController : ProjectileAttackController
{

    public BoomerangAttackController()
    {

    }


    protected override void OnStop()
    {
        Owner.InfoController.IsArmed = true;
        base.OnStop();

    }


}
