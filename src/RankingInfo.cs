/*
 * Holds a remaining-time value and a list of ranking entries kept in insertion order.
 * ClearRankingUnitInfos empties the list but leaves RemainTime as it is. The non-generic
 * enumerator yields the entries as object.
 */
using System.Collections;
using System.Collections.Generic;

public class RankingInfo
{
    int _remainTime;

    public int RemainTime
    {
        get { return this._remainTime; }
        set { this._remainTime = value; }
    }

    List<RankingUnitInfo> _unitInfos = new List<RankingUnitInfo>();
    
    public IEnumerator GetUnitInfosEnumerator()
    {
        return _unitInfos.GetEnumerator();
    }
    
    public void AddRankingUnitInfo(RankingUnitInfo unitInfo)
    {
        _unitInfos.Add(unitInfo);
    }

    public void ClearRankingUnitInfos()
    {
        _unitInfos.Clear();
    }
    
    public int Count()
    {
        return _unitInfos.Count;
    }
}
