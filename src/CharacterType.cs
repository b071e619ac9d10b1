/// <summary>
/// Names are asset and table names. none is 0 (empty slot), the agents are 2 to 4, the heroes
/// 20 to 39; -1 has no name (an empty deck slot). No two names share a value: DataManager loads a
/// table per Enum.GetValues entry into a Dictionary. The trial digits run from CrewowiHM15 up to
/// Hero_Index_Max, one per id 19 to 39.
/// </summary>
public enum CharacterType
{
    none = 0,
    Agent = 2,
    NickFury = 3,
    MariaHill = 4,
    Coulson = 5,
    Baby = 6,
    CrewowiHM15 = 19,
    BlackWidow = 20,
    CaptainAmerica,
    DrStrange,
    GhostRider,
    HawkEye,
    Hulk,
    IronMan,
    IronPatriot,
    MsMarvel,
    Nova,
    RedHulk,
    RocketRaccoon,
    SheHulk,
    SpiderMan,
    Thor,
    Wasp,
    AntMan,
    Falcon,
    WinterSoldier,
    Punisher = 39,
    Hero_Index_Max = 40,
    max = 41,
}
