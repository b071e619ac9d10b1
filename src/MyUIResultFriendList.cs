/*
 * Fills the friend texture slots in order from the given textures and hides every slot beyond the
 * number passed.
 */
using UnityEngine;

public class MyUIResultFriendList : MyUI
{
	[SerializeField]
	private UITexture[] _friendTextures;

	public void SetFriends(params Texture2D[] textures)
	{
		for (int i = 0; i < this._friendTextures.Length; i++)
		{
			if (textures.Length <= i)
			{
				this._friendTextures[i].enabled = false;
			}
			else
			{
				this._friendTextures[i].mainTexture = textures[i];
				this._friendTextures[i].enabled = true;
			}
		}
	}
}
