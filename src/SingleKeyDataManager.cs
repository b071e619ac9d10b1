/*
 * Stores rows keyed by one object value, added through AddData while the base constructor parses
 * the resource, and answers lookups by that key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SingleKeyDataManager : DataManager
{
	/// <summary>
	/// The field initializer runs before the base constructor, so the dictionary is ready when
	/// parsing adds rows.
	/// </summary>
	protected Dictionary<object, SingleKeyData> _datas = new Dictionary<object, SingleKeyData>();
	
	public SingleKeyDataManager(string path, ADataTableParser parser)
		: base(path, parser) 
	{
	}

	public override void AddData(AData data)
	{
		if(data == null)
		{
			return;
		}

        SingleKeyData newData = (SingleKeyData)data;
		if(newData == null)
		{
			return;
		}
		
		// A duplicate key makes Add throw ArgumentException.
		_datas.Add(newData.GetKey(), newData);
	}
	
	public override AData GetData(object key)
	{
		SingleKeyData result;
		_datas.TryGetValue(key, out result);
		return result;
	}
	
	public List<object> Keys()
	{
		// Returns a copy of the keys, so callers can change the list without affecting the table.
		return new List<object>(_datas.Keys);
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
		return _datas.ContainsKey(key);
	}
}
