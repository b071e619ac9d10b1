/*
 * Plain record of one friend entry: a ProviderUid, a nickname, an image URL, a hashed id and two
 * int flags. Each is a get/set property with no validation. KakaoAppFriendInfo uses ProviderUid as
 * its lookup key.
 */
using UnityEngine;

public class KakaoFriendUnitInfo
{
	private string m_strProviderUid;
	private string m_strNickName;
	private string m_strImgUrl;
	private string m_strHashed_talk_user_id;
	private int	m_iBlocked;
	private int	m_iAlreadyInviteBlocked;

	public string ProviderUid
	{
		set { m_strProviderUid = value;	}
		get { return m_strProviderUid; }
	}

	public string NickName
	{
		set	{ m_strNickName = value; }
		get	{ return m_strNickName; }
	}

	public string ImgUrl
	{
		set { m_strImgUrl = value;	}
		get { return m_strImgUrl; }
	}

	public int Blocked
	{
		set	{ m_iBlocked = value; }
		get { return m_iBlocked; }
	}

	public int AlreadyInviteBlocked
	{
		set	{ m_iAlreadyInviteBlocked = value; }
		get	{ return m_iAlreadyInviteBlocked; }
	}	

	public string Hashed_talk_user_id{
		set	{ m_strHashed_talk_user_id = value; }
		get	{ return m_strHashed_talk_user_id; }
	}		
}
