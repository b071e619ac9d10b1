/// <summary>
/// The server's DailyMissionCode.
/// </summary>
public enum DailyMissionType
{
    DayDistance = 1,
    DayHeroToken,
    DayRecharger,
    DayCoin,
    DaySpecialAttack,
    DayPoint,
    DayMinion,
}
