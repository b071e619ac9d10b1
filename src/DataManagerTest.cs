/*
 * Checks the two-key lookup of character mission data. Start fetches every entry that shares the
 * inspector's first key, then every entry that shares its second key, and logs each group's count
 * and each entry's fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DataManagerTest : MonoBehaviour
{
    [SerializeField]
    private CharacterType _ID1;

    [SerializeField]
    private MissionType _ID2;

    // Use this for initialization
    void Start()
    {
        IEnumerator ie = null;

        DoubleKeyDataGroup doubleKeyDataGroup1 = DataManager.CharacterMissionDataManager.GetDoubleKeyDataGroupByKey1(_ID1);
        Debug.Log(doubleKeyDataGroup1.GetDataCount());
        // The non-generic enumerator yields boxed KeyValuePair<object, DoubleKeyData> items, so
        // each Current must be unboxed to exactly that type.
        ie = doubleKeyDataGroup1.GetEnumerator();
        while (ie.MoveNext())
        {
            var doubleKeyData = (KeyValuePair<object, DoubleKeyData>)ie.Current;
            // If a stored value is not a CharacterMissionData, this cast throws
            // InvalidCastException.
            CharacterMissionData data = (CharacterMissionData)doubleKeyData.Value;
            Debug.Log(data.ID1);
            Debug.Log(data.ID2);
            Debug.Log(data.MissionParam);
        }

        DoubleKeyDataGroup doubleKeyDataGroup2 = DataManager.CharacterMissionDataManager.GetDoubleKeyDataGroupByKey2(_ID2);
        Debug.Log(doubleKeyDataGroup2.GetDataCount());
        ie = doubleKeyDataGroup2.GetEnumerator();
        while (ie.MoveNext())
        {
            var doubleKeyData = (KeyValuePair<object, DoubleKeyData>)ie.Current;
            CharacterMissionData data = (CharacterMissionData)doubleKeyData.Value;
            Debug.Log(data.ID1);
            Debug.Log(data.ID2);
            Debug.Log(data.MissionParam);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
