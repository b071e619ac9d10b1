/// <summary>
/// Hero deck change callback type that receives the chosen HeroType.
/// </summary>
public delegate void Delegate_PopUp_ChangeHeroDeck(HeroType heroType);
