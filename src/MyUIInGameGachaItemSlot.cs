using UnityEngine;

public class MyUIInGameGachaItemSlot : MyUIInGameItemSlot {

	[SerializeField] private string _spriteNameTextFormat;

	private GatchaType _gatchaType;
	
	public GatchaType GatchaType
	{
		get { return _gatchaType; }
	}

	/// <summary>
	/// Stores the type and names the icon sprite by formatting the type's enum name into the
	/// configured pattern.
	/// </summary>
	public void SetGatchaType(GatchaType gatchaType)
	{
		_gatchaType = gatchaType;
		string spriteName = string.Format(_spriteNameTextFormat, _gatchaType);
		IconSprite.spriteName = spriteName;
	}
}
