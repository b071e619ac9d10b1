/// <summary>
/// Holds one mail entry's sequence number, sender wid, item type, item count and request date as
/// plain properties. SenderNick and SenderImgUrl are not stored. On each read they map the sender
/// wid to a provider id through the user's friend info, then ask AndroidMng for the nickname or
/// image URL.
/// </summary>
public class MailUnitInfo
{
	private int		m_iSequence;
	private int		m_iSenderWid;
	private int		m_iItemType;
	private int		m_iItemCount;
	private string	m_strReqDate;

	public MailUnitInfo()
	{}
	
	public int Sequence
	{
		set { m_iSequence = value; }
		get { return m_iSequence; }
	}

	public int SenderWid
	{
		set	{ m_iSenderWid = value;	}
		get { return m_iSenderWid; }
	}

	public string SenderNick
	{
		get
		{
			string providerID		= MyApplication.Instance.UserInfoManager.GetFriendInfo().GetProviderID_From_Wid( m_iSenderWid );
			return AndroidMng.Instance().GetNickName( providerID, m_iSenderWid );
		}
	}

	public string SenderImgUrl
	{
		get { return AndroidMng.Instance().GetImgUrl( MyApplication.Instance.UserInfoManager.GetFriendInfo().GetProviderID_From_Wid( m_iSenderWid ) ) ; }
	}

	public int ItemType
	{
		set { m_iItemType = value; }
		get { return m_iItemType; }
	}

	public int ItemCount
	{ 
		set { m_iItemCount = value; }
		get { return m_iItemCount; }
	}

	public string ReqDate
	{
		set	{ m_strReqDate = value; }
		get { return m_strReqDate; }
	}
}
