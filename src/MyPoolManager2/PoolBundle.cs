/*
 * Keeps a pool of clones of one prefab. Idle clones are children of the bundle's transform, and
 * handed-out clones are detached to the scene root. Init tops the pool up to a minimum, GetObject
 * takes the first idle child or clones a new one, and ReturnObject disables a clone and re-parents
 * it. The bundle records every clone it made and destroys them all, idle or handed out, when its
 * own GameObject is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MyPoolManager2
{
	public class PoolBundle : MonoBehaviour
	{
		#region status
		private string _groupName;
		public string GroupName
		{
			get { return _groupName; }
		}

		private string _bundleName;
		public string BundleName
		{
			get { return _bundleName; }
		}

		private int _min;
		public int Min
		{
			get { return _min; }
		}

		private List<PoolObject> _myPoolObjects = new List<PoolObject>();

		private GameObject _asset;
		#endregion status

		public void Init(string groupName, string bundleName, GameObject asset, int min)
		{
			_groupName = groupName;
			_bundleName = bundleName;
			_asset = asset;
			_min = min;

			// Only the shortfall is built: Init with min 5 on a bundle holding 3 clones adds 2,
			// and a smaller min removes none.
			int count = min - _myPoolObjects.Count;
			for (int i = 0; i < count; ++i)
			{
				PoolObject obj = BuildObject(bundleName, asset);
				obj.transform.parent = transform;

				obj.Init();
				obj.Disable();

				obj.transform.localPosition = Vector3.zero;
				_myPoolObjects.Add(obj);
			}
		}

		private PoolObject BuildObject(string bundleName, GameObject asset)
		{
			GameObject obj = Instantiate(asset) as GameObject;

			PoolObject poolObj = obj.GetComponent<PoolObject>();
			if (null == poolObj)
			{
				poolObj = obj.AddComponent<PoolObject>();
			}
			poolObj.SetBundleName(this);
			return poolObj;
		}

		public PoolObject GetObject()
		{
			PoolObject myPoolObject = null;
			// Any child counts as idle, and GetObject does not call Enable, so the caller turns
			// the object on after taking it.
			if (transform.childCount > 0)
			{
				Transform tr = transform.GetChild(0);
				myPoolObject = tr.GetComponent<PoolObject>();
			}
			else
			{
				myPoolObject = BuildObject(_bundleName, _asset);
				myPoolObject.transform.parent = transform;

				myPoolObject.Init();
				myPoolObject.Disable();

				myPoolObject.transform.localPosition = Vector3.zero;
				_myPoolObjects.Add(myPoolObject);
			}

			if (null == myPoolObject)
			{
				return null;
			}
			myPoolObject.transform.parent = null;
			return myPoolObject;
		}

		public void ReturnObject(PoolObject myPoolObject)
		{
			if (null == transform)
			{
				Debug.LogError("MyPoolBundle.cs ReturnObject transform is null");
				return;
			}

			if (null == myPoolObject)
			{
				LogManager.LogError("ReturnMyPoolObject error. myPoolObject is null. bundleName : " + _bundleName);
				return;
			}

			// Only clones this bundle built can be returned, which keeps other objects out of its
			// children.
			if (!_myPoolObjects.Contains(myPoolObject))
			{
				LogManager.LogError("ReturnMyPoolObject error. myPoolObject is not in bundle. bundleName : " + _bundleName);
				return;
			}

			myPoolObject.Disable();
			myPoolObject.transform.parent = transform;
			myPoolObject.transform.localPosition = Vector3.zero;
		}

		#region destroy
		void OnDestroy()
		{
			foreach (PoolObject obj in _myPoolObjects)
			{
				if (null != obj && null != obj.gameObject)
				{
					Destroy(obj.gameObject);
				}
			}
			_myPoolObjects.Clear();
		}
		#endregion destroy
	}
}
