/*
 * Tests gacha UI units. Start initialises HOTween, registers one pool group per GatchaType value,
 * and then enables the units. OnGUI shows a grid of buttons, ten rows by unit count, and each
 * button runs one unit with one type.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

public class GatchaTest : MonoBehaviour
{
    [SerializeField]
    private MyPoolManager _myPoolManager;

    [SerializeField]
    private MyUIGatchaUnit[] _uiGatchaUnits;

	void Start ()
    {
        HOTween.Init(true, true, true);
        // The pool groups must exist before any unit runs, so they are registered before the units
        // are enabled.
        InitGatchaPool();
        foreach (MyUIGatchaUnit uiGatchaUnit in _uiGatchaUnits)
        {
            uiGatchaUnit.Enable();
        }
	}
	
	void Update ()
    {
	
	}

    private void InitGatchaPool()
    {
        foreach (GatchaType gatchaType in Enum.GetValues(typeof(GatchaType)))
        {
            string _resourcePath = "RawResources/UI/Gatcha/Sprites/";
            // Each prefab path ends in the enum value's name. The group takes that name too.
            GameObject prefab = (GameObject)ResourceManager.GetResource(_resourcePath + gatchaType);
            _myPoolManager.AddGroup(gatchaType.ToString(), prefab, 5, MyPoolManager.PathData.ObjReleaseMode.disable);
        }
    }

    void OnGUI()
    {
        for (int i = 0; i < 10; ++i)
        {
            GUILayout.BeginHorizontal();
            for (int j = 0; j < _uiGatchaUnits.Length; ++j)
            {
                // The loop casts 0 to 9 to GatchaType. If the enum has fewer values, the higher
                // buttons show bare numbers.
                if (GUILayout.Button("" + (GatchaType)i + " " + j))
                {
                    _uiGatchaUnits[j].Run((GatchaType)i, 5, GatchaDataType.Gatcha1, false);
                }
            }
            GUILayout.EndHorizontal();
        }
    }
}
