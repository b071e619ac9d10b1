/*
 * Registers a pool group for each GameObject prefab found under every tile resource path, then
 * draws buttons that borrow objects from three named groups and hand them back. Each group's
 * borrowed objects are kept in their own list in the order fetched, so returns go oldest first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rotorz.Tile;

public class MyPoolManagerTest : MonoBehaviour {
    [SerializeField] private MyPoolManager _poolManager = null;
    [SerializeField] private string _group1Name = string.Empty;
    [SerializeField] private string _group2Name = string.Empty;
    [SerializeField] private string _group3Name = string.Empty;
    private List<MyPoolObject> _group1Objs = new List<MyPoolObject>();
    private List<MyPoolObject> _group2Objs = new List<MyPoolObject>();
    private List<MyPoolObject> _group3Objs = new List<MyPoolObject>();

    void Start() {
        // The manager supplies the paths as a plain enumerator, so each Current is cast to string
        // before its prefabs are loaded.
        IEnumerator e = PathManager.Instance.GetTilePathsEnumerator();
        while (e.MoveNext()) {
            string path = (string)e.Current;
            InitPool(path);
        }
    }

    private void InitPool(string path) {
        // Loading with typeof(GameObject) keeps other asset types out of the array, which is what
        // lets the foreach cast each element to GameObject.
        Object[] objs = Resources.LoadAll(path, typeof(GameObject));
        foreach (GameObject obj in objs) {
            Debug.Log(path + "/" + obj.name);
            // Each group is keyed by the prefab's name, so the group names set in the inspector
            // must match a prefab name found here.
            _poolManager.AddGroup(obj.name, obj, 10, MyPoolManager.PathData.ObjReleaseMode.disable);
        }
    }

    private void OnGUI() {
        //1
        if (GUILayout.Button("get group1")) {
            // The returned object is kept so the matching return button has something to hand
            // back.
            MyPoolObject obj = _poolManager.GetObject(_group1Name);
            _group1Objs.Add(obj);
        }

        if (GUILayout.Button("return group1")) {
            // With nothing borrowed the click does nothing.
            if (_group1Objs.Count > 0) {
                // Index 0 is the earliest object fetched, so returns happen in first-in, first-out
                // order.
                MyPoolObject obj = _group1Objs[0];
                _group1Objs.RemoveAt(0);
                _poolManager.ReturnObject(obj);
            }
        }

        //2
        if (GUILayout.Button("get group2")) {
            MyPoolObject obj = _poolManager.GetObject(_group2Name);
            _group2Objs.Add(obj);
        }

        if (GUILayout.Button("return group2")) {
            if (_group2Objs.Count > 0) {
                MyPoolObject obj = _group2Objs[0];
                _group2Objs.RemoveAt(0);
                _poolManager.ReturnObject(obj);
            }
        }

        //3
        if (GUILayout.Button("get group3")) {
            MyPoolObject obj = _poolManager.GetObject(_group3Name);
            _group3Objs.Add(obj);
        }

        if (GUILayout.Button("return group3")) {
            if (_group3Objs.Count > 0) {
                MyPoolObject obj = _group3Objs[0];
                _group3Objs.RemoveAt(0);
                _poolManager.ReturnObject(obj);
            }
        }
    }
}
