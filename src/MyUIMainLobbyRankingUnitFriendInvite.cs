/// <summary>
/// Ranking row whose data setters all do nothing; its only behaviour is OnBtnFriendInvite, which
/// opens the invite screen through FriendsInvite.Instance.ShowInvite.
/// </summary>
public class MyUIMainLobbyRankingUnitFriendInvite : MyUIMainLobbyRankingUnit
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnBtnFriendInvite()
	{
		FriendsInvite.Instance.ShowInvite();
	}

	public override void StopCoroutineGiftTimer()
    {

    }

	public override void SetAccept(int _giftDeny)
	{
	}

	public override void SetRank(int rank)
	{
	}

	public override void SetName(string name)
	{
	}

	public override void SetImgUrl(string _ImgUrl)
	{
	}

	public override void SetSendEnergyGift(RankingUnit info)
	{
	}
}
