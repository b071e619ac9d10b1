using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pair of keys for two-key tables. It has no own Equals or GetHashCode, so dictionaries must use
/// DoubleKeyComparer to compare by value.
/// </summary>
public class DoubleKey 
{
	private object _key1;
	private object _key2;
	
	public DoubleKey(object key1, object key2)
	{
		_key1 = key1;
		_key2 = key2;
	}
	
	public object Key1
	{
		get
		{
			return _key1;
		}
	}
	
	public object Key2
	{
		get
		{
			return _key2;
		}
	}
	
	public override string ToString ()
	{
		// Throws if either key is null.
		return _key1.ToString() + "," + _key2.ToString();
	}
}

/// <summary>
/// Compares DoubleKeys by the Equals of each component. Key1 must not be null, or Equals throws.
/// </summary>
public class DoubleKeyComparer : IEqualityComparer<DoubleKey>, IEqualityComparer<object>
{
	public DoubleKeyComparer()
	{
	
	}
	
    public bool Equals(DoubleKey key1, DoubleKey key2)
    {
		if(key1.Key1.Equals(key2.Key1) && 
			key1.Key2.Equals(key2.Key2))
		{
			return true;
		}
		
		return false;
    }
	
    /// <summary>Returns a hash code for the specified key.</summary>
    /// <returns>A hash code for the specified key.</returns>
    public int GetHashCode(DoubleKey key)
    {
		// Hashes the concatenated text of both keys. For example, (Hero, 3) hashes the string
		// "Hero3". (1, 23) and (12, 3) share a hash, and Equals then separates them.
		string hashString = string.Empty + key.Key1 + key.Key2;
		
        return hashString.GetHashCode();
    }

	// For dictionaries keyed by object that hold DoubleKeys, such as DoubleKeyDataGroup.
	bool IEqualityComparer<object>.Equals(object key1, object key2) { return Equals((DoubleKey)key1, (DoubleKey)key2); }
	int IEqualityComparer<object>.GetHashCode(object key) { return GetHashCode((DoubleKey)key); }
}
