/*
 * Keeps friend members both in an insertion-ordered list and in a dictionary keyed by ProviderUid,
 * so they can be read by index or by provider id. Adding and clearing update both collections
 * together, which keeps them in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class FriendsMemberInfo
{
    private List<FriendsMemberUnitInfo> _unitInfos = new List<FriendsMemberUnitInfo>();
    /// <summary>
    /// May hold fewer entries than _unitInfos when several members share a ProviderUid.
    /// </summary>
    private Dictionary<string, FriendsMemberUnitInfo> _unitInfosDic = new Dictionary<string, FriendsMemberUnitInfo>();

    public FriendsMemberInfo()
    {
    }

    public IEnumerator GetFriendsMemberEnumerator()
    {
        return _unitInfos.GetEnumerator();
    }

    public void AddFriendsMemberInfo(FriendsMemberUnitInfo unit)
    {
        _unitInfos.Add(unit);
        // Only the first unit for each ProviderUid enters the dictionary. Later duplicates still
        // go into the list, but a lookup by ProviderUid keeps returning the first one.
        if (!_unitInfosDic.ContainsKey(unit.ProviderUid))
        {
            _unitInfosDic.Add(unit.ProviderUid, unit);
        }
    }

    public void ClearFriendsMemberInfo()
    {
        _unitInfos.Clear();
        _unitInfosDic.Clear();
    }

    public int Count()
    {
        return _unitInfos.Count;
    }

    public FriendsMemberUnitInfo GetFriendsMemberUnitInfo(int iIndex)
    {
        if (iIndex < 0 || iIndex >= _unitInfos.Count)
        {
            return null;
        }

        return _unitInfos[iIndex];
    }

    /// <summary>
    /// An unknown id gives null rather than the exception the dictionary indexer would throw.
    /// </summary>
    public FriendsMemberUnitInfo GetFriendsMemberUnitInfo(string ProviderUid)
    {
        if (!_unitInfosDic.ContainsKey(ProviderUid))
        {
            return null;
        }

        return _unitInfosDic[ProviderUid];
    }
}
