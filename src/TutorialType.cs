/// <summary>
/// MyUIInGameTutorial loads and saves 1 to 10.
/// </summary>
public enum TutorialType
{
    Intro = 1,
    Control,
    HeroToken,
    Recharger,
    ShieldFullCharge,
    SpecialAttack,
    CoinSet,
    MinionType1,
    MinionType2,
    MinionType3,
}
