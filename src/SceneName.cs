/// <summary>
/// ToString() is the scene name.
/// </summary>
public enum SceneName
{
    Init,
    Logo,
    Loading,
    SelectAgent,
    UICommon,
    MainLobby,
    HeroStore,
    ReadyLobby,
    PopUp,
    RJSGame,
    InGameUI,
    InGameTutorial,
    Result,
    InGamePausePopUp,
    ShopInfo,
    Character_info,
}
