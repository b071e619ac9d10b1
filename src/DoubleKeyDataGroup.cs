/*
 * Holds the subset of double-keyed rows that DoubleKeyDataManager selects by one key part, tagged
 * with that part as GroupKey. Each row stays keyed by its full DoubleKey.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoubleKeyDataGroup
{
	private object _groupKey;
	/// <summary>
	/// DoubleKeyComparer casts each key to DoubleKey, so GetData and ContainsKey need a DoubleKey
	/// argument; any other key object throws InvalidCastException.
	/// </summary>
	private Dictionary<object, DoubleKeyData> _datas = new Dictionary<object, DoubleKeyData>(new DoubleKeyComparer());
	
	public DoubleKeyDataGroup(object groupKey)
	{
		_groupKey = groupKey;
	}
	
	public object GroupKey
	{
		get
		{
			return _groupKey;
		}
	}

	public void AddData(AData data)
	{
		if(data == null)
		{
			return;
		}

		DoubleKeyData newData = (DoubleKeyData)data;
		if(newData == null)
		{
			return;
		}
		
		// Add throws ArgumentException on a repeated key, though the grouping methods only copy
		// rows whose keys are already unique.
		_datas.Add(newData.GetKey(), newData);
	}
	
	public IDictionaryEnumerator GetEnumerator()
	{
		return _datas.GetEnumerator();
	}
	
	public int GetDataCount()
	{
		return _datas.Count;
	}
	
	public AData GetData(object key)
	{
		DoubleKeyData result;
		_datas.TryGetValue(key, out result);
		return result;
	}
	
	public bool ContainsKey(object key)
	{
		return _datas.ContainsKey(key);
	}
}
