/*
 * Holds GoodsUnitInfo entries in insertion order. Callers add or clear entries, or walk them
 * through a non-generic enumerator.
 */
using System.Collections;
using System.Collections.Generic;

public class GoodsInfo
{
	private List<GoodsUnitInfo> _unitInfos = new List<GoodsUnitInfo>();

    public IEnumerator GetGoodsEnumeratorList()
    {
		return _unitInfos.GetEnumerator();
    }

	public void AddGoodsInfo( GoodsUnitInfo unit )
	{
		_unitInfos.Add( unit );
	}

	public void ClearGoodsInfo()
	{
		_unitInfos.Clear();
	}
}
