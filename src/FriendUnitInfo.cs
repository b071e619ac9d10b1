/// <summary>
/// Friend record that keeps Wid, ProviderUid and three int values (NextSendPresent, GiftDeny,
/// InviteDeny) in backing fields. NickName and ImgUrl are not stored: each read fetches them from
/// AndroidMng.Instance(), NickName by ProviderUid and Wid and ImgUrl by ProviderUid alone, so they
/// reflect whatever that singleton holds at the time.
/// </summary>
public class FriendUnitInfo
{
    private int m_iWid;
    private string m_strProviderUid;
    private int m_iNextSendPresent;
    private int m_iGiftDeny;
    private int m_iInviteDeny;

	public FriendUnitInfo()
	{
	}

    
    public int Wid
    {
        get { return m_iWid; }
        set { this.m_iWid = value; }
    }

    public string ProviderUid
    {
        get { return m_strProviderUid; }
        set { this.m_strProviderUid = value; }
    }

    public string NickName
    {
        get { return AndroidMng.Instance().GetNickName(this.ProviderUid, this.m_iWid); }
    }

    

    public string ImgUrl
    {
        get { return AndroidMng.Instance().GetImgUrl(this.ProviderUid); }
    }

   

    public int NextSendPresent
    {
        get { return m_iNextSendPresent; }
        set { this.m_iNextSendPresent = value; }
    }

    public int GiftDeny
    {
        get { return m_iGiftDeny; }
        set { this.m_iGiftDeny = value; }
    }

    public int InviteDeny
    {
        get { return m_iInviteDeny; }
        set { this.m_iInviteDeny = value; }
    }
    
}
