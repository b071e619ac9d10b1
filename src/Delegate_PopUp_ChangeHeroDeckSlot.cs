/// <summary>
/// Deck slot callback type that receives a HeroType and the slot index.
/// </summary>
public delegate void Delegate_PopUp_ChangeHeroDeckSlot(HeroType heroType, int deckIndex);
