/*
 * Shows one perk preview card: the title and description labels get localized text for the given
 * keys, and the sprite is swapped by name.
 */
using UnityEngine;

public class MyUIHeroStoreGachaPreviewUnit : MyUI {

    [SerializeField] private UILabel _Title;
    [SerializeField] private UILabel _Description;
    [SerializeField] private UISprite _Sprite;

    public void SetGachaPreview(string NameID, string DescriptionID, string spriteName) {
        _Title.text =  Localization.Localize(NameID);
        _Description.text = Localization.Localize(DescriptionID);
        _Sprite.spriteName = spriteName;
    }
}
