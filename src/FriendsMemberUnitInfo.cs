/// <summary>
/// Plain record of a member's ProviderUid, Wid and SocialIdentifier.
/// </summary>
public class FriendsMemberUnitInfo
{
	public FriendsMemberUnitInfo()
	{
	}

    public string ProviderUid { get; set; }
    public int Wid { get; set; }
    public string SocialIdentifier { get; set; }
}
