/*
 * Base for ranking rows: Init passes each field of a RankingUnit to a virtual setter in a fixed
 * order, and every setter here does nothing, so a subclass shows only the fields it overrides.
 */
using UnityEngine;

public class MyUIMainLobbyRankingUnit : MyUI
{
	[SerializeField]
	private MyNGUIDragCamera _uiDragCamera;

	[SerializeField]
	protected GameObject _FaceBase;

	public MyNGUIDragCamera UIDragCamera => _uiDragCamera;

	public void Init(RankingUnit info)
	{
		SetImgUrl(info.ImgUrl);
		SetRank(info.Rank);
		SetName(info.NickName);
		SetScore(info.Score);
		SetSendEnergyGift(info);
		SetAccept(info.GiftDeny);
	}

	public virtual void StopCoroutineGiftTimer()
    {

    }

	public virtual void SetSendEnergyGift(RankingUnit info)
	{
	}

	public virtual void SetAccept(int _giftDeny)
	{
	}

	public virtual void SetRank(int rank)
	{
	}

	public virtual void SetName(string name)
	{
	}

	public virtual void SetImgUrl(string _ImgUrl)
	{
	}

	public virtual void SetScore(int score)
	{
	}
}
