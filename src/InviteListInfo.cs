/*
 * Keeps invite id strings in insertion order, with add, clear, count, index lookup and a
 * non-generic enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class InviteListInfo
{
	private List<string> _unitInfos = new List<string>();

    public IEnumerator GetInviteListEnumerator()
    {
		return _unitInfos.GetEnumerator();
    }

	public void AddInviteListInfo( string strID )
	{
		_unitInfos.Add( strID );
	}

	public void ClearInviteListInfo()
	{
		_unitInfos.Clear();
	}

	public int Count()
	{
		return _unitInfos.Count;
	}

	public string GetInviteListInfo( int iIndex )
	{
		// A negative index, or one at or past Count, returns null instead of throwing.
		if( 0 > iIndex || _unitInfos.Count <= iIndex )
		{
			return null;
		}

		return _unitInfos[iIndex];
	}
}
