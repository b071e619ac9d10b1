/*
 * Holds GiftUnitInfo entries in insertion order. Callers add or clear entries, or walk them
 * through a non-generic enumerator.
 */
using System.Collections;
using System.Collections.Generic;

public class GiftInfo
{
	private List<GiftUnitInfo> _unitInfos = new List<GiftUnitInfo>();

	public IEnumerator GetGiftEnumerator()
	{
		return _unitInfos.GetEnumerator();
	}

	public void AddGiftInfo( GiftUnitInfo unit )
	{
		_unitInfos.Add( unit );
	}

	public void ClearGiftInfo()
	{
		_unitInfos.Clear();
	}
}
