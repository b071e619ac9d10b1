/*
 * Holds named PoolBundles under one group, each on its own child GameObject. Removing a bundle
 * destroys its GameObject, and the bundle then destroys every clone it built.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MyPoolManager2
{
	public class PoolGroup : MonoBehaviour
	{
		private string _groupName;
		public string GroupName
		{
			get { return _groupName; }
		}

		private Dictionary<string, PoolBundle> _bundles = new Dictionary<string, PoolBundle>();

		public void Init(string groupName)
		{
			_groupName = groupName;
		}

		public PoolBundle AddBundle(string bundleName, GameObject asset, int min)
		{
			// A repeated name returns the existing bundle and ignores the new asset and min.
			if (_bundles.ContainsKey(bundleName))
			{
				LogManager.LogError("BundleName is Already exist. bundleName : " + bundleName);
				return _bundles[bundleName];
			}

			GameObject bundleObject = new GameObject(bundleName);
			bundleObject.transform.parent = this.transform;
			bundleObject.transform.localPosition = Vector3.zero;
			bundleObject.transform.localScale = Vector3.one;

			PoolBundle bundle = bundleObject.AddComponent<PoolBundle>();
			bundle.Init(_groupName, bundleName, asset, min);

			_bundles.Add(bundleName, bundle);
			return bundle;
		}

		public void RemoveBundle(string bundleName)
		{
			PoolBundle bundle = null;
			_bundles.TryGetValue(bundleName, out bundle);
			if (null == bundle)
			{
				LogManager.LogError("Not found bundle. bundleName : " + bundleName);
				return;
			}

			_bundles.Remove(bundleName);
			Destroy(bundle.gameObject);
		}

		public PoolObject GetObject(string bundleName)
		{
			PoolBundle bundle = null;
			_bundles.TryGetValue(bundleName, out bundle);
			// An unknown bundle name gives null; a known bundle clones on demand when it has no
			// idle object.
			if (null == bundle)
			{
				return null;
			}
			return bundle.GetObject();
		}
	}
}
