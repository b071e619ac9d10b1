/*
 * Sits at the top of the pool tree: a dictionary of PoolGroups, each on a child GameObject, with
 * bundles reached by group and bundle name. AddBundle creates a missing group on the way. On an
 * unknown group, RemoveBundle logs an error and the two-argument GetObject returns null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MyPoolManager2
{
	public class PoolManager : MonoBehaviour
	{
		private Dictionary<string, PoolGroup> _groups = new Dictionary<string, PoolGroup>();

		public PoolGroup AddGroup(string groupName)
		{
			if (_groups.ContainsKey(groupName))
			{
				LogManager.LogError("GroupName is Already exist. groupName : " + groupName);
				return _groups[groupName];
			}

			GameObject groupObject = new GameObject(groupName);
			groupObject.transform.parent = transform;
			groupObject.transform.localPosition = Vector3.zero;
			groupObject.transform.localScale = Vector3.one;

			PoolGroup group = groupObject.AddComponent<PoolGroup>();
			group.Init(groupName);
			_groups.Add(groupName, group);
			return group;
		}

		public void RemoveGroup(string groupName)
		{
			PoolGroup group = null;
			_groups.TryGetValue(groupName, out group);
			if (null == group)
			{
				LogManager.LogError("Not found group. groupName : " + groupName);
				return;
			}

			_groups.Remove(groupName);
			Destroy(group.gameObject);
		}

		public PoolBundle AddBundle(string groupName, string bundleName, GameObject asset, int min)
		{
			PoolGroup group = null;
			_groups.TryGetValue(groupName, out group);
			if (null == group)
			{
				group = AddGroup(groupName);
			}

			return group.AddBundle(bundleName, asset, min);
		}

		public void RemoveBundle(string groupName, string bundleName)
		{
			PoolGroup group = null;
			_groups.TryGetValue(groupName, out group);
			if (null == group)
			{
				LogManager.LogError("Not found group. groupName : " + groupName);
				return;
			}

			group.RemoveBundle(bundleName);
		}

		// groupName을 지정하지 않고 찾을 때 쓰는 방법보다 group을 지정하는 방법이 더 빠를 것
		public PoolObject GetObject(string groupName, string bundleName)
		{
			PoolGroup group = null;
			_groups.TryGetValue(groupName, out group);
			if (null == group)
			{
				return null;
			}
			return group.GetObject(bundleName);
		}

		/// <summary>
		/// Searches groups in dictionary enumeration order, which is not defined, and returns the
		/// first hit. Because a bundle clones on demand, the first group holding a bundle of this
		/// name normally supplies the object, even if a later group has idle ones.
		/// </summary>
		public PoolObject GetObject(string bundleName)
		{
			foreach (var pair in _groups)
			{
				PoolGroup group = pair.Value;
				PoolObject obj = group.GetObject(bundleName);
				if (null != obj)
				{
					return obj;
				}
			}
			return null;
		}
	}
}
