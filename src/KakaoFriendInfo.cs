/*
 * Keeps friend entries in insertion order, with add, clear, count, index lookup and a non-generic
 * enumerator, and no lookup by id.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class KakaoFriendInfo
{
	private List<KakaoFriendUnitInfo> _unitInfos = new List<KakaoFriendUnitInfo>();

    public IEnumerator GetKakaoFriendInfoEnumerator()
    {
		return _unitInfos.GetEnumerator();
    }

	public void AddKakaoFriendInfo( KakaoFriendUnitInfo unit )
	{
		_unitInfos.Add( unit );
	}

	public void ClearKakaoFriendInfo()
	{
		_unitInfos.Clear();
	}

	public int Count()
	{
		return _unitInfos.Count;
	}

	/// <summary>
	/// A negative index, or one at or past Count, returns null instead of throwing.
	/// </summary>
	public KakaoFriendUnitInfo GetKakaoFriendUnitInfo( int iIndex )
	{
		if( 0 > iIndex || _unitInfos.Count <= iIndex )
		{
			return null;
		}
		return _unitInfos[iIndex];
	}
}
