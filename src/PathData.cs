/*
 * A scene-wide pool manager reached through Instance, which Awake sets and OnDestroy clears. It
 * builds one MyPoolGroup per prefab loaded from Resources folders and names each group and its
 * GameObject after the prefab. Get, return, cleanup and counting requests go to a group by name.
 * ReturnObject finds the owning group from the group name stored on the pooled object.
 */
using UnityEngine;
using System.Text;

public class MyPoolManager : MonoBehaviour
{
	private static MyPoolManager _instance;

	#region public
	/// <summary>
	/// 스태틱 prefab을 관리하는 pathData
	/// staticPrefab같은것들
	/// </summary>
	[SerializeField] private PathData[] _pathDatas;

	#endregion public

	#region private
	private System.Collections.Generic.Dictionary<string, MyPoolGroup> _groups = new System.Collections.Generic.Dictionary<string, MyPoolGroup>();

	/// <summary>
	/// Inspector-editable entry naming a Resources folder, how many objects to pre-build for each
	/// prefab in it, and the release mode passed on to each group.
	/// </summary>
	[System.Serializable]
	public class PathData
	{
		public enum ObjReleaseMode
		{
			disable,
			destroy,
			noRelease
		}

		[SerializeField] private string _path;

		[SerializeField] private int _initCount;

		[SerializeField] private ObjReleaseMode _releaseMode;

		public string Path
		{
			get { return _path; }
		}

		public int InitCount
		{
			get { return _initCount; }
		}

		public ObjReleaseMode ReleaseMode
		{
			get { return _releaseMode; }
		}
	}
	#endregion private

	public static MyPoolManager Instance
	{
		get { return _instance; }
	}


	void OnDestroy()
	{
		_instance = null;
	}

	void Awake()
	{
		// Instance is null until this Awake runs, so another object's Awake that happens to run
		// first cannot use it.
		_instance = this;
	}

	public void Init()
	{
		Init(_pathDatas);
	}
	#region Init
	public void Init(PathData[] pData)
	{
		if (null == pData) return;
		foreach (PathData data in pData)
		{
			Init(data);
		}
	}

	private void Init(PathData pathData)
	{
		// LoadAll loads every GameObject asset under the path, relative to a Resources folder, and
		// each becomes its own group; when two prefabs share a name, only the first group is kept.
		Object[] assets = Resources.LoadAll(pathData.Path, typeof(GameObject));
		foreach (GameObject asset in assets)
		{
			AddGroup(asset.name, asset, pathData.InitCount, pathData.ReleaseMode);
		}
	}

	public void Init(string path, int initCount, PathData.ObjReleaseMode releaseMode)
	{
		Object[] assets = Resources.LoadAll(path, typeof(GameObject));
		foreach (GameObject asset in assets)
		{
			AddGroup(asset.name, asset, initCount, releaseMode);
		}
	}

	#endregion

	#region public
	public void AddGroup(string groupName, GameObject asset, int min, PathData.ObjReleaseMode releaseMode)
	{
		// A duplicate name is logged and skipped, and the existing group keeps its original asset,
		// count and mode.
		if (_groups.ContainsKey(groupName))
		{
			Debug.Log("GroupName is Already exist. groupName : " + groupName);
			return;
		}

		GameObject groupObject = new GameObject(groupName);
		groupObject.transform.parent = transform;
		groupObject.transform.localPosition = Vector3.zero;
		groupObject.transform.localScale = Vector3.one;

		MyPoolGroup group = groupObject.AddComponent<MyPoolGroup>();
		group.Init(groupName, asset, min, releaseMode);
		_groups.Add(group.GroupName, group);
	}

	public void RemoveGroup(string groupName)
	{
		MyPoolGroup myPoolGroup = null;
		_groups.TryGetValue(groupName, out myPoolGroup);
		if (null == myPoolGroup)
		{
			Debug.Log("RemoveGroup error. Group is not found. groupName : " + groupName);
			return;
		}

		_groups.Remove(groupName);
		GameObject.Destroy(myPoolGroup.gameObject);
	}

	public void ReturnObject(MyPoolObject myPoolObject)
	{
		if (null == myPoolObject)
		{
			Debug.Log("ReturnObject error. myPoolObject is null.");
			return;
		}

		MyPoolGroup myPoolGroup = null;
		// The group is found from the name stored on the object, so an object whose group was
		// removed is only logged and left where it is.
		_groups.TryGetValue(myPoolObject.GroupName, out myPoolGroup);
		if (null == myPoolGroup)
		{
			Debug.Log("ReturnObject error. Group is not found. groupName : " + myPoolObject.GroupName);
			return;
		}

		myPoolGroup.ReturnObject(myPoolObject);
	}

	public MyPoolObject GetObject(string groupName)
	{
		MyPoolGroup myPoolGroup = null;
		_groups.TryGetValue(groupName, out myPoolGroup);
		if (null == myPoolGroup)
		{
			Debug.Log("GetObject error. Group is not found. groupName : " + groupName);
			return null;
		}

		return myPoolGroup.GetObject();
	}
	#endregion public

	#region destroy
	public void DestroyUnusedObject()
	{
		StringBuilder sb = new StringBuilder();

		// Each group decides what to destroy; the names of groups that return true are collected
		// for the log, then the totals are recounted.
		foreach (MyPoolGroup group in _groups.Values)
		{
			if (group.DestroyUnusedObject())
			{
				sb.Append(string.Format("[{0}]", group.GroupName));
			}
		}

		Debug.Log(string.Format("[MyPoolManager] DestroyUnusedObject() destory = {0}", sb.ToString()));

		CalcPoolObjectCount();
	}
	#endregion

	#region debug
	public int CalcPoolObjectCount()
	{
		int totalCount = 0;
		// Rebuilds the info text from scratch on each call, with one bracketed name and count line
		// per group, alongside the total it returns.
		info = string.Empty;
		foreach (MyPoolGroup group in _groups.Values)
		{
			totalCount += group.CurrentCount;
			info += string.Format("[{0} : {1}]\n", group.GroupName, group.CurrentCount);
		}

		Debug.Log(string.Format("[MyPoolManager] CalcPoolObjectCount() count = {0}", totalCount));
		return totalCount;
	}

	private string info = string.Empty;
	#endregion debug
}
