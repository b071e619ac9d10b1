/// <summary>
/// Callback type that receives one RankingInfo and returns nothing at all.
/// </summary>
public delegate void DelegateRankingInfo(RankingInfo rankingInfo);
