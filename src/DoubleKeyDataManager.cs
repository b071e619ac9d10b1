/*
 * Stores rows keyed by a pair of values, added through AddData while the base constructor parses
 * the resource. It answers exact lookups by DoubleKey and grouped lookups by one key part. Each
 * grouped lookup scans every row and builds a new DoubleKeyDataGroup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoubleKeyDataManager : DataManager
{
	/// <summary>
	/// Initialized in the field declaration so it exists before the base constructor parses the
	/// table. DoubleKeyComparer makes separate DoubleKey instances with equal parts match.
	/// </summary>
	protected Dictionary<DoubleKey, DoubleKeyData> _datas = new Dictionary<DoubleKey, DoubleKeyData>(new DoubleKeyComparer());
	
	public DoubleKeyDataManager(string path, ADataTableParser parser)
		: base(path, parser) 
	{
	}
	
	public override void AddData(AData data)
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
		
		// Add throws ArgumentException when two rows share both key parts.
		_datas.Add(newData.GetKey(), newData);
	}
	
	public override AData GetData(object key)
	{
		DoubleKeyData result;
		// key must be a DoubleKey; any other type throws InvalidCastException.
		_datas.TryGetValue((DoubleKey)key, out result);
		return result;
	}
	
	public override IDictionaryEnumerator GetEnumerator()
	{
		return _datas.GetEnumerator();
	}
	
	public override int GetDataCount()
	{
		return _datas.Count;
	}
	
	public override bool ContainsKey(object key)
	{
		return _datas.ContainsKey((DoubleKey)key);
	}
	
	public DoubleKeyDataGroup GetDoubleKeyDataGroupByKey1(object key1)
	{
		DoubleKeyDataGroup doubleKeyDataGroup = new DoubleKeyDataGroup(key1);
		
		foreach(KeyValuePair<DoubleKey, DoubleKeyData> keyValue in _datas)
		{
			DoubleKey cacheKey = keyValue.Key;
			// Equals on boxed values requires the same type, so an int key1 does not match a part
			// stored as an enum value. No match gives an empty group.
			if(cacheKey.Key1.Equals(key1))
			{
				DoubleKeyData doubleKeyData = keyValue.Value;
				doubleKeyDataGroup.AddData(doubleKeyData);
			}
		}
		
		return doubleKeyDataGroup;
	}
	
	public DoubleKeyDataGroup GetDoubleKeyDataGroupByKey2(object key2)
	{
		DoubleKeyDataGroup doubleKeyDataGroup = new DoubleKeyDataGroup(key2);
		
		foreach(KeyValuePair<DoubleKey, DoubleKeyData> keyValue in _datas)
		{
			DoubleKey cacheKey = keyValue.Key;
			if(cacheKey.Key2.Equals(key2))
			{
				DoubleKeyData doubleKeyData = keyValue.Value;
				doubleKeyDataGroup.AddData(doubleKeyData);
			}
		}
		
		return doubleKeyDataGroup;
	}
}
