/// <summary>
/// SocialFriend whose properties are plain auto-properties, except Blocked, which always reads 0
/// and ignores writes. The three-argument constructor puts the identifier into SocialIdentifier and
/// leaves ProviderUid unset.
/// </summary>
public class FacebookFriend : SocialFriend
{
    public FacebookFriend() : base()
    {
    }

    public FacebookFriend(string name, string identifier, string url)
    {
        NickName = name;
        SocialIdentifier = identifier;
        ImgUrl = url;
    }

    public override string ImgUrl { get; set; }

    public override string NickName { get; set; }

    public override int Wid { get; set; }

    public override string ProviderUid { get; set; }

    public override string SocialIdentifier { get; set; }

    public override int Blocked
    {
        get { return 0; }
        set { }
    }

    public override int AlreadyInviteBlocked { get; set; }
}
