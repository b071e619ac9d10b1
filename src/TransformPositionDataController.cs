/*
 * Holds a serialized array of named TransformPositionData entries and looks one up by name on
 * request.
 */
using UnityEngine;
using System.Collections.Generic;

public class TransformPositionDataController : AController {
	
	[SerializeField]
	private TransformPositionData[] _transformPositionDatas;
	
	private Dictionary<string, TransformPositionData> _dataDic;
	
	protected override void OnInit(){
		
	}
	
	/// <summary>
	/// Linear search that returns the first entry whose Name matches exactly, or null when none
	/// does.
	/// </summary>
	public TransformPositionData GetTransformPositionData(string name){
		
		foreach(TransformPositionData data in _transformPositionDatas){
			if(data.Name == name){
				return data;
			}
		}
		
		return null;
	}
}
