/*
 * Keeps arbitrary objects under string keys as a shared hub between game parts. SetInfo stores or
 * overwrites a value. GetInfo and RemoveInfo return null and log a warning when nothing is found.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// ----------------------------------
// Info Manager
// 인게임과 인포등을 연동하기 위한 음... 허브?
// ----------------------------------
public class InfoManager 
{
	// 파라매터
	private Dictionary<string, object> _infoDic = new Dictionary<string, object>();

	// ----------------------------------
	// Functions
	// ----------------------------------

	// //Constractor
    public InfoManager()
    {        
    }
    
	// Info Set
    public void SetInfo(string key, System.Object info)
    {
    	// Dictionary.Add throws on a duplicate key, so any old entry is removed first, which makes
    	// SetInfo an overwrite.
    	if( _infoDic.ContainsKey(key) )
		{
			_infoDic.Remove(key);
		}
    	
        _infoDic.Add(key, info);
    }
        
    // Info Get
    public System.Object GetInfo(string key)
    {
    	System.Object objResult = null;
    	_infoDic.TryGetValue(key, out objResult);
    	
    	// A key stored with a null value also lands here, so use ContainsKey to tell that case
    	// apart from a missing key.
    	if( objResult == null )
		{
			Debug.LogWarning("Info is not found in MyApplication. Key : " + key);
		}
    	
        return objResult;
    }
    
    // Info Remove
    public System.Object RemoveInfo(string key)
    {
    	System.Object objResult = null;
    	
    	if( _infoDic.ContainsKey(key) )
		{
			_infoDic.TryGetValue(key, out objResult);
    		_infoDic.Remove(key);
		}
    	    
    	if( objResult == null )
		{
			Debug.LogWarning("Info is not found in MyApplication. Key : " + key);
		}
		
        return objResult;
    }
    
	//해당 키가 존재하는지 확인~!!    
    public bool ContainsKey(string key)
    {
    	return _infoDic.ContainsKey(key);
    }
};
