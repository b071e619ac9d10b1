/*
 * Fills a name label and a description label, either with given strings or from the character data
 * looked up for a character type.
 */
using UnityEngine;

public class MyUIReadyHeroInfo : MyUIHeroStoreHeroDetailInfo
{
	[SerializeField]
	private UILabel _nameLabel;
	[SerializeField]
	private UILabel _commentLabel;

	public void SetInfo(CharacterType characterType)
	{
		CharacterData characterData = DataManager.GetCharacterData(characterType);
		this.SetInfo(characterData.GetName(), characterData.GetDiscript());
	}

	public void SetInfo(string name, string comment)
	{
		this._nameLabel.text = name;
		this._commentLabel.text = comment;
	}
}
