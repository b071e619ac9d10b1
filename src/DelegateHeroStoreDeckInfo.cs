/// <summary>
/// Callback type that receives a DeckListInfo, despite its hero store name.
/// </summary>
public delegate void DelegateHeroStoreDeckInfo(DeckListInfo deckListInfo);
