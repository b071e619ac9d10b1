/// <summary>
/// Server ints; 1 game money, 2 item, 3 energy as NetInOutData notes.
/// </summary>
public enum GoodsType
{
    Gold = 1,
    ItemPowerUpKit = 2,
    ShieldPoint = 3,
    UserLevelUpgrade_OreRate = 4,
    UserLevelUpgrade_PlayTime = 5,
    UserLevelUpgrade_ItemTime = 6,
    Hero_Gold = 7,
    Hero_Cash = 8,
    Gatcha = 9,
    Deck = 10,
}
