/*
 * Loads friend ranking rows for a wid: each entry in the reply's friends array becomes a PRankInfo
 * holding points, previous points, and gift and invite values. The list is filled, handed to the
 * receive delegate, and cleared right after the delegate returns, so GetRankInfoDataLength and
 * GetRankInfoData only see rows during that callback. Rows keep the order of the reply array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mutable row for one ranked friend; ParseData fills every property except Rank, which keeps 0
/// unless a caller assigns it through its public setter.
/// </summary>
public class PRankInfo
{
	private int m_iRank = 0;
	private int m_iWid = 0;
	private string m_strProviderUid;
	private int m_iFriendRankPoint = 0;
	private int m_iFriendRankPointOld = 0;
	private int m_iNextSendEnergy = 0;
	private int m_iNextRequestGift = 0;
	private int m_iGiftDeny = 0;
	private int m_iInviteDeny = 0;
	
	public PRankInfo()
	{
	}
	
	public int Rank
	{
		set{ m_iRank = value;				}
		get{ return m_iRank;				}
	}
	
	public int Wid
	{
		set{ m_iWid = value;				}
		get{ return m_iWid;					}
	}
	
	public string ProviderUid
	{
		set{ m_strProviderUid = value;		}
		get{ return m_strProviderUid;		}
	}
	
	public int FriendRankPoint
	{
		set{ m_iFriendRankPoint = value;	}
		get{ return m_iFriendRankPoint;		}
	}
	
	public int FriendRankPointOld
	{
		set{ m_iFriendRankPointOld = value;	}
		get{ return m_iFriendRankPointOld;	}
	}
	
	public int NextSendEnergy
	{
		set{ m_iNextSendEnergy = value;		}
		get{ return m_iNextSendEnergy;		}
	}
	
	public int NextRequestGift
	{
		set{ m_iNextRequestGift = value;	}
		get{ return m_iNextRequestGift;		}
	}
	
	public int GiftDeny
	{
		set{ m_iGiftDeny = value;			}
		get{ return m_iGiftDeny;			}
	}
	
	public int InviteDeny
	{
		set{ m_iInviteDeny = value;			}
		get{ return m_iInviteDeny;			}
	}
}

public class Protocol_friendrank : AProtocol
{
	private int m_Wid = 0;
	private List<PRankInfo> m_ListRankInfoData = new List<PRankInfo>();
	
	public Protocol_friendrank( int iWid, DelegateProtocol onReceiveDelegate, NetworkManager _networkManager ) : base( ProtocolType.friendrank, _networkManager.GetProtocolURL( ProtocolType.friendrank ), onReceiveDelegate )
	{
		m_Wid = iWid;
	}
	
	protected override void BuildData( Dictionary<string, object> data, ref string addParam )
	{
		data.Add( "wid", m_Wid );
	}
	
	protected override void ParseData( Dictionary<string, object> data )
	{
		m_ListRankInfoData.Clear();
		
		List<object> list = new List<object>();
		list = ( List<object> )data["friends"];

		// An empty friends array still reaches the delegate, with a length of 0.
		for( int i = 0; i < list.Count; ++i )
		{
			Dictionary<string, object> dic = new Dictionary<string, object>();
			dic = ( Dictionary<string, object> )list[i];
			
			PRankInfo infoData = new PRankInfo();
			infoData.Wid = System.Convert.ToInt32( dic["Wid"] );
			infoData.ProviderUid = dic["ProviderUid"].ToString();
			infoData.FriendRankPoint = System.Convert.ToInt32( dic["FriendRankPoint"] );
			infoData.FriendRankPointOld = System.Convert.ToInt32( dic["FriendRankPointOld"] );
			infoData.NextSendEnergy = System.Convert.ToInt32( dic["NextSendEnergy"] );
			infoData.NextRequestGift = System.Convert.ToInt32( dic["NextRequestGift"] );
			infoData.GiftDeny = System.Convert.ToInt32( dic["GiftDeny"] );
			infoData.InviteDeny = System.Convert.ToInt32( dic["InviteDeny"] );
			
			m_ListRankInfoData.Add( infoData );
			// Clearing dic, and then list, empties the entries inside the reply dictionary, so the
			// raw friends data cannot be read again after parsing.
			dic.Clear();
		}
		list.Clear();
		
		_onReceiveDelegate( this );
		m_ListRankInfoData.Clear();
	}

	public int GetRankInfoDataLength()
	{
		return m_ListRankInfoData.Count;
	}

	/// <summary>
	/// Returns null for an index below 0 or at or past the count, so once the callback has returned
	/// and the list is cleared, every call returns null.
	/// </summary>
	public PRankInfo GetRankInfoData( int iIndex )
	{
		if( iIndex < 0 || iIndex >= m_ListRankInfoData.Count )
		{
			return null;
		}
		
		return m_ListRankInfoData[iIndex];
	}
}
