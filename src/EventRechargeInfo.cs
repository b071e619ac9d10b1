/*
 * Holds a list of EventRechargeItemInfo entries that is replaced wholesale, counted, enumerated or
 * read by index, where an out-of-range index gives null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

public class EventRechargeInfo
{
	private List<EventRechargeItemInfo> _unitInfos = new List<EventRechargeItemInfo>();

    public IEnumerator GetUnitInfosEnumerator()
    {
        return _unitInfos.GetEnumerator();
    }

    public void Reset(List<EventRechargeItemInfo> _unitInfos)
    {
        // Keeps the caller's list itself, not a copy, so later edits to that list show here.
        this._unitInfos = _unitInfos;
    }

    public int Count()
    {
       return _unitInfos.Count;
    }
    

    public EventRechargeItemInfo GetRechargeUnitInfo(int iIndex)
    {
        if (iIndex < 0 || iIndex >= _unitInfos.Count)
        {
            return null;
        }

        return _unitInfos[iIndex];
    }
	
}
