/*
 * Keeps per-friend score records in an insertion-ordered list, read by index or by Wid, with null
 * for misses. Clone makes a deep copy so the copy's scores can change apart from the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

public class FriendScore
{
    private List<FriendUnitScore> _unitInfos = new List<FriendUnitScore>();

    public IEnumerator GetUnitInfosEnumerator()
    {
        return _unitInfos.GetEnumerator();
    }

    public void AddFriendUnitScore(FriendUnitScore unitInfo)
    {
        _unitInfos.Add(unitInfo);
    }

    public void ClearFriendUnitInfos()
    {
        _unitInfos.Clear();
    }

    public int Count()
    {
        return _unitInfos.Count;
    }

    public FriendUnitScore GetFriendUnitScore(int iIndex)
    {
        if (iIndex < 0 || iIndex >= _unitInfos.Count)
        {
            return null;
        }

        return _unitInfos[iIndex];
    }
    
    /// <summary>
    /// friend wid 기반 Score정보
    /// </summary>
    public FriendUnitScore GetFriendScoreInfo(int iFWid)
    {
        // Linear scan that returns the first entry with a matching Wid, so if two entries share a
        // Wid the later one is never returned.
        for (int i = 0; i < _unitInfos.Count; i++)
        {
            if (_unitInfos[i].Wid == iFWid)
                return _unitInfos[i];
        }

        return null;
    }

    /// <summary>
    /// Each FriendUnitScore is cloned rather than shared, so changing a score in the copy leaves
    /// this list's entries unchanged.
    /// </summary>
    public FriendScore Clone()
    {
        FriendScore retValue = new FriendScore();
        IEnumerator Itr = this.GetUnitInfosEnumerator();
        while (Itr.MoveNext())
        {
            FriendUnitScore sunit = (FriendUnitScore)Itr.Current;
            retValue.AddFriendUnitScore(sunit.Clone());
        }
        return retValue;
    }
}
