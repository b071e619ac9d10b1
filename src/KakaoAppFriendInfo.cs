/*
 * Keeps friend entries both in a list, for index access and enumeration, and in a map keyed by
 * ProviderUid, for lookup by id. Adding and clearing update both collections together.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class KakaoAppFriendInfo
{
	private List<KakaoFriendUnitInfo> _unitInfos = new List<KakaoFriendUnitInfo>();
	private Dictionary<string, KakaoFriendUnitInfo> _unitInfoMap = new Dictionary<string, KakaoFriendUnitInfo>();

    public IEnumerator GetKakaoAppFriendInfoEnumerator()
    {
		return _unitInfos.GetEnumerator();
    }

	public void AddKakaoAppFriendInfo( KakaoFriendUnitInfo unit )
	{
		_unitInfos.Add( unit );
		// Only the first unit with a given ProviderUid enters the map. A later duplicate is
		// reachable by index, but a lookup by id still returns the first unit. ProviderUid must be
		// non-null, since Dictionary keys cannot be null.
		if ( false == _unitInfoMap.ContainsKey( unit.ProviderUid ) )
		{
			Debug.Log( "AddKakaoAppFriendInfo : " + unit.ProviderUid );
			_unitInfoMap.Add( unit.ProviderUid, unit );
		}
	}

	public void ClearKakaoAppFriendInfo()
	{
		Debug.Log( "ClearKakaoAppFriendInfo" );
		
		_unitInfos.Clear();
		_unitInfoMap.Clear();
	}

	public int Count()
	{
		return _unitInfos.Count;
	}

	public KakaoFriendUnitInfo GetKakaoAppFriendUnitInfo( int iIndex )
	{
		if( 0 > iIndex || _unitInfos.Count <= iIndex )
		{
			return null;
		}
		return _unitInfos[iIndex];
	}

	public KakaoFriendUnitInfo GetKakaoAppFriendUnitInfo( string providerUid )
	{
		if( !_unitInfoMap.ContainsKey( providerUid ) )
		{
			return null;
		}		
		return _unitInfoMap[providerUid];
	}
}
