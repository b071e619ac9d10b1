/*
 * Loads a wid's friend list: ParseData converts each entry of the reply's friends array into a
 * PFriendInfo, invokes the receive delegate, and then empties the list again. Because of that
 * order, GetFriendInfoDataLength and GetFriendInfoData only return friends while the delegate is
 * running; afterwards the length is 0 and every index gives null. Copy what you need inside the
 * callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PFriendInfo
{
	private int m_iWid = 0;
	private string m_strProviderUid;
	private int m_iNextSendEnergy = 0;
	private int m_iGiftDeny = 0;
	private int m_iInviteDeny = 0;
	
	public PFriendInfo()
	{
	}
	
	public int Wid
	{
		set{ m_iWid = value;			}
		get{ return m_iWid;				}
	}
	
	public string ProviderUid
	{
		set{ m_strProviderUid = value;	}
		get{ return m_strProviderUid;	}
	}
	
	public int NextSendEnergy
	{
		set{ m_iNextSendEnergy = value;	}
		get{ return m_iNextSendEnergy;	}
	}
	
	public int GiftDeny
	{
		set{ m_iGiftDeny = value;		}
		get{ return m_iGiftDeny;		}
	}
	
	public int InviteDeny
	{
		set{ m_iInviteDeny = value;		}
		get{ return m_iInviteDeny;		}
	}
}

public class Protocol_friendlist : AProtocol
{
	private int m_iWid = 0;
	private List<PFriendInfo> m_ListFriendInfoData = new List<PFriendInfo>();
	
	public Protocol_friendlist( int iWid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager ) : base( ProtocolType.friendlist, _networkManager.GetProtocolURL( ProtocolType.friendlist ), onReceiveDelegate )
	{
		m_iWid = iWid;
	}
	
	protected override void BuildData( Dictionary<string, object> data, ref string addParam )
	{
		data.Add( "wid", m_iWid );
	}
	
	protected override void ParseData( Dictionary<string, object> data )
	{
		m_ListFriendInfoData.Clear();
		
		List<object> list = new List<object>();
		list = ( List<object> )data["friends"];
		
		for( int i = 0; i < list.Count; ++i )
		{
			Dictionary<string, object> dic = new Dictionary<string, object>();
			dic = ( Dictionary<string, object> )list[i];
			
			PFriendInfo infoData = new PFriendInfo();
			infoData.Wid = System.Convert.ToInt32( dic["Wid"] );
			infoData.ProviderUid = dic["ProviderUid"].ToString();
			infoData.NextSendEnergy = System.Convert.ToInt32( dic["NextSendEnergy"] );
			infoData.GiftDeny = System.Convert.ToInt32( dic["GiftDeny"] );
			infoData.InviteDeny = System.Convert.ToInt32( dic["InviteDeny"] );

			m_ListFriendInfoData.Add( infoData );
			// Clearing dic here, and list after the loop, empties the entries inside the reply
			// dictionary itself, so after parsing its friends array no longer holds data.
			dic.Clear();
		}
		list.Clear();

		_onReceiveDelegate( this );
        m_ListFriendInfoData.Clear();
	}

	public int GetFriendInfoDataLength()
	{
		return m_ListFriendInfoData.Count;
	}
	
	/// <summary>
	/// Out-of-range indexes return null instead of throwing; with three friends loaded, indexes 0
	/// to 2 return entries, while -1 or 3 return null.
	/// </summary>
	public PFriendInfo GetFriendInfoData( int iIndex )
	{
		if( iIndex < 0 || iIndex >= m_ListFriendInfoData.Count )
		{
			return null;
		}
		
		return m_ListFriendInfoData[iIndex];
	}
}
