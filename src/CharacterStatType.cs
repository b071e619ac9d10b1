/// <summary>
/// Also stands for CharacterStatGoodsItmeType, whose values SetStorePrice compares with the goods type.
/// </summary>
public enum CharacterStatType
{
    Gain_crystal = (int)GoodsType.UserLevelUpgrade_OreRate,
    Keep_activity = (int)GoodsType.UserLevelUpgrade_PlayTime,
    Keep_item = (int)GoodsType.UserLevelUpgrade_ItemTime,
}
