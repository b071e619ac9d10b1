/*
 * Keeps friend records in an insertion-ordered list and answers lookups by index, by Wid and by
 * ProviderUid. Adding never checks for duplicates, so when several entries share a Wid or
 * ProviderUid, every search returns the first one added. Each search is a linear scan over the
 * whole list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

public class FriendInfo
{

    /// <summary>
    /// May hold duplicates; only ClearFriendUnitInfos removes entries.
    /// </summary>
    private List<FriendUnitInfo> _unitInfos = new List<FriendUnitInfo>();

    public IEnumerator GetUnitInfosEnumerator()
    {
        return _unitInfos.GetEnumerator();
    }

    public void AddFriendUnitInfo(FriendUnitInfo unitInfo)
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

    /// <summary>
    /// Out-of-range indexes, including any index on an empty list, give null instead of throwing.
    /// </summary>
    public FriendUnitInfo GetFriendUnitInfo(int iIndex)
    {
        if (iIndex < 0 || iIndex >= _unitInfos.Count)
        {
            return null;
        }

        return _unitInfos[iIndex];
    }

    /// <summary>
    /// Returns the first entry whose Wid equals iWid, or null when none does.
    /// </summary>
    public FriendUnitInfo GetFriendUnitData(int iWid)
    {
        IEnumerator Itr = GetUnitInfosEnumerator();
        while (Itr.MoveNext())
        {
            FriendUnitInfo FUnitData = (FriendUnitInfo)Itr.Current;
            if (FUnitData.Wid == iWid)
            {
                return FUnitData;
            }
        }
        return null;
    }

    /// <summary>
    /// Uses string ==, an exact case-sensitive comparison, so a null argument matches only an entry
    /// whose ProviderUid is also null.
    /// </summary>
    public bool IsFriendUnitInfoProviderUid(string strProviderUid)
    {
        IEnumerator Itr = GetUnitInfosEnumerator();
        while (Itr.MoveNext())
        {
            FriendUnitInfo tmp = (FriendUnitInfo)Itr.Current;
            if (tmp.ProviderUid == strProviderUid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same scan as GetFriendUnitData, but it reports only whether a match exists.
    /// </summary>
    public bool IsFriendUnitInfoWid(int iWid)
    {
        IEnumerator Itr = GetUnitInfosEnumerator();
        while (Itr.MoveNext())
        {
            FriendUnitInfo tmp = (FriendUnitInfo)Itr.Current;
            if (tmp.Wid == iWid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns an empty string when no entry matches. If the matching entry has no ProviderUid, the
    /// result is null, so callers cannot treat empty as the only miss value.
    /// </summary>
    public string GetProviderID_From_Wid(int iWid)
    {
        IEnumerator Itr = GetUnitInfosEnumerator();
        while (Itr.MoveNext())
        {
            FriendUnitInfo tmp = (FriendUnitInfo)Itr.Current;
            if (tmp.Wid == iWid)
            {
                return tmp.ProviderUid;
            }
        }
        return "";
    }
}
