/// <summary>
/// Contract for a component that is handed a BoomerangProjectile to set up.
/// </summary>
public interface IBoomerangController
{
    void InitBoomerang(BoomerangProjectile boomerang);
}
