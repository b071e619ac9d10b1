/*
 * Keeps mail entries in insertion order, with add, clear, count, safe index lookup, removal by
 * index and a non-generic enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class MailInfo
{
	private List<MailUnitInfo> _unitInfos = new List<MailUnitInfo>();

	public MailInfo()
	{}

    public IEnumerator GetUnitInfosEnumerator()
    {
		return _unitInfos.GetEnumerator();
    }

	public void AddMailUnitInfo( MailUnitInfo unitInfo )
	{
		_unitInfos.Add( unitInfo );
	}

	public void ClearMailUnitInfos()
	{
		_unitInfos.Clear();
	}

	public int Count()
	{
		return _unitInfos.Count;
	}

	public MailUnitInfo GetMailUnitInfo( int iIndex )
	{
		if( 0 > iIndex || _unitInfos.Count <= iIndex )
		{
			return null;
		}
		return _unitInfos[iIndex];
	}

	/// <summary>
	/// Unlike GetMailUnitInfo, an out-of-range index here throws, because List.RemoveAt checks
	/// bounds.
	/// </summary>
	public void RemoveMailUnitInfo( int index )
	{
		_unitInfos.RemoveAt( index );
	}
}
