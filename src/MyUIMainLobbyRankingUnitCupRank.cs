/*
 * Cup badge for a ranking row that shows or hides itself and displays a rank both as text and as a
 * cup sprite.
 */
using UnityEngine;

public class MyUIMainLobbyRankingUnitCupRank : MyUI
{
	[SerializeField]
	private UILabel _rankLabel;

	[SerializeField]
	private string _rankTextFormat;

	[SerializeField]
	private UISprite _cupSprite;

	[SerializeField]
	private string[] _cupSpriteNames;

	public void Enable()
	{
		gameObject.SetActive(true);
	}

	public void Disable()
	{
		gameObject.SetActive(false);
	}

	public void SetRank(int rank)
	{
		if (_rankLabel != null)
		{
			_rankLabel.text = string.Format(_rankTextFormat, rank);
		}
		if (_cupSprite != null)
		{
			// Rank 1 uses index 0, so rank must lie between 1 and the array length.
			_cupSprite.spriteName = _cupSpriteNames[rank - 1];
		}
	}
}
