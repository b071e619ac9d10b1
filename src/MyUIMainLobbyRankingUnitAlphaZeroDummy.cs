/// <summary>
/// Ranking row whose overrides all do nothing, so Init leaves the prefab as built; it still drags
/// with the list.
/// </summary>
public class MyUIMainLobbyRankingUnitAlphaZeroDummy : MyUIMainLobbyRankingUnit
{
	private void Start()
	{
	}

	private void Update()
	{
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
