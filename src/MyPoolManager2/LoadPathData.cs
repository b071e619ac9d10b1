/*
 * Serializable record pairing a prefab path with a pool group name and minimum count, exposed as
 * read-only properties over inspector-set fields.
 */
using UnityEngine;

namespace MyPoolManager2
{
	[System.Serializable]
	public class LoadPathData
	{
		public string GroupName
		{
			get
			{
				return this._groupName;
			}
		}

		public string Path
		{
			get
			{
				return this._path;
			}
		}

		public int Min
		{
			get
			{
				return this._min;
			}
		}

		[SerializeField]
		private string _path;

		[SerializeField]
		private string _groupName;

		[SerializeField]
		private int _min;
	}
}
