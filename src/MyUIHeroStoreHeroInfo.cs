/*
 * Fills a hero's name and description labels from character data. A character that can't be bought
 * gets both labels blanked, and the string overload writes any given pair directly.
 */
using UnityEngine;

public class MyUIHeroStoreHeroInfo : MyUI {

    [SerializeField]
    UILabel _nameLabel;
    [SerializeField]
    UILabel _commentLabel;

    public void SetInfo(CharacterType characterType) {
        CharacterData characterData = DataManager.GetCharacterData(characterType);

        if (characterData.Buyable == false)
            SetInfo(string.Empty, string.Empty);
        else
            SetInfo(characterData.GetName(), characterData.GetDiscript());
    }

    public void SetInfo(string name, string comment) {
        _nameLabel.text = name;
        _commentLabel.text = comment;
    }

    public void SetGatchaAverage(string _Avrage) {
        float labelmatch = 10f;
        Vector3 tempV = _nameLabel.transform.localScale;
        // Width estimate: label scale x times relative size x, plus a 10 unit margin. For example,
        // 20 × 5 + 10 = 110.
        tempV.x = ((_nameLabel.transform.localScale.x * _nameLabel.relativeSize.x) + labelmatch);
    }

}
