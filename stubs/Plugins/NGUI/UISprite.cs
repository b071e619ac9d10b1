// Stand-in for NGUI's UISprite: holds its atlas and sprite name; draws nothing.
using UnityEngine;

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;

	/// <summary>The atlas entry for spriteName, or null when there is no atlas or no such sprite.</summary>
	public UIAtlas.Sprite GetAtlasSprite() { return atlas == null ? null : atlas.GetSprite(spriteName); }

	/// <summary>Scales the widget to its sprite's size in pixels (NGUI 2.x widgets are sized by scale); unchanged when the sprite is unknown.</summary>
	public void MakePixelPerfect()
	{
		UIAtlas.Sprite s = GetAtlasSprite();
		if (s != null) transform.localScale = new Vector3(s.outer.width, s.outer.height, 1f);
	}
}
