/// <summary>
/// Values follow the server's Item1Count..Item5Count order; names are InfoManager keys and sprite names.
/// </summary>
public enum ItemType
{
    none = 0,
    WaspWing = 1,
    CaptainShield = 2,
    BlessMarvel = 3,
    MjolnirProtection = 4,
    HeroSpirit = 5,
}
