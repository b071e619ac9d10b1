/*
 * Component put on each pooled clone. Its MonoBehaviour enabled flag marks whether the clone is in
 * use and is set false in Awake. Subclasses add behaviour through the OnInit, OnMyEnable and
 * OnMyDisable hooks.
 */
using UnityEngine;

namespace MyPoolManager2
{
	public class PoolObject : MonoBehaviour
	{
		#region status
		private string _bundleName;
		public string BundleName
		{
			get { return _bundleName; }
		}

		public bool IsEnabled
		{
			get { return enabled; }
		}
		#endregion status

		void Awake()
		{
			enabled = false;
		}

		public void SetBundleName(PoolBundle bundle)
		{
			_bundleName = bundle.BundleName;
		}

		public void Init()
		{
			OnInit();
		}

		protected virtual void OnInit()
		{
		}

		#region Enable, Disable
		public void Enable()
		{
			enabled = true;
			// Enable turns the collider on, but Disable leaves it as it is.
			if (null != collider)
				collider.enabled = true;
			OnMyEnable();
		}

		protected virtual void OnMyEnable()
		{
		}

		public void Disable()
		{
			enabled = false;
			OnMyDisable();
		}

		protected virtual void OnMyDisable()
		{
		}
		#endregion Enable, Disable
	}
}
