using System;
using UnityEngine;

public abstract class SocialFriend
{
    public abstract string ImgUrl { get; set; }
    public abstract string NickName { get;  set; }
    public abstract string ProviderUid { get; set; }
    public abstract int Wid { get; set; }
    public abstract string SocialIdentifier { get; set; }

    public abstract int Blocked { get; set; }
    public abstract int AlreadyInviteBlocked { get; set; }

    /// <summary>
    /// identifier 일치 여부 확인.
    /// </summary>
    /// <param name="identifier">식별자</param>
    public bool MatchIdentifier(string identifier)
    {
        // A null or empty ProviderUid or identifier never matches.
        if (string.IsNullOrEmpty(this.ProviderUid) || string.IsNullOrEmpty(identifier))
        {
            return false;
        }
        // This exact match is case-sensitive. The prefix check below ignores case, so "ABC"
        // matches a ProviderUid of "abc123".
        if (this.ProviderUid.Equals(identifier))
        {
            return true;
        }

        // facebook 경우 url로 uid 반환되므로 일부만 비교하여 같은지 확인.
        if (this.ProviderUid.StartsWith(identifier, StringComparison.OrdinalIgnoreCase))
        {
            Debug.Log(string.Format("Partial match: '{0}' contains '{1}'.", this.ProviderUid, identifier));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Case-sensitive exact comparison. A null or empty SocialIdentifier never matches.
    /// </summary>
    public bool MatchSocial(string social)
    {
        if (string.IsNullOrEmpty(this.SocialIdentifier))
        {
            return false;
        }
        if (SocialIdentifier.Equals(social))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// identifier 일치 여부 확인.
    /// </summary>
    public bool Match(SocialFriend other)
    {
        // Asymmetric: the other friend's ProviderUid must equal or prefix this one's, so
        // a.Match(b) can differ from b.Match(a).
        return this.MatchIdentifier(other.ProviderUid);
    }

    /// <summary>
    /// identifier 일치 여부 확인.
    /// </summary>
    public bool MatchUser(UserInfo user)
    {
        //이친구정보가 유저정보와 일치하는 유저인가
        return this.Wid != 0 && this.Wid == user.Wid;
    }
}
