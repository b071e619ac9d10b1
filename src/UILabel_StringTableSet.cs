using UnityEngine;

/// <summary>
/// Fills the UILabel on this object with the string table entry for ID at Start.
/// </summary>
public class UILabel_StringTableSet : MonoBehaviour {
    public int ID;//StringTable Set "ItemName" or "Description"

	// Use this for initialization
	void Start () {
        UILabel label=GetComponent<UILabel>();
        label.text = DataManager.GetStringMapData(ID).Data;
	}
}
