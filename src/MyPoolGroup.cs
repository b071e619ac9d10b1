/*
 * Keeps a pool of instances of one prefab: idle objects sit inactive as children of this
 * transform, and handed-out ones are active with no parent. Init fills the pool up to a minimum,
 * and GetObject takes the first child or builds a new instance. ReturnObject sends an object back
 * over one frame, and DestroyUnusedObject frees the whole pool only when every tracked object is
 * back. _myPoolObjects tracks every instance made, whether in use or not.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyPoolGroup : MonoBehaviour
{
	public string GroupName
	{
		get
		{
			return this._groupName;
		}
	}

	public int Min
	{
		get
		{
			return this._min;
		}
	}

	public int CurrentCount
	{
		get
		{
			return this._myPoolObjects.Count;
		}
	}

	private void Awake()
	{
	}

	public void Init(string groupName, GameObject asset, MyPoolManager.PathData.ObjReleaseMode releaseMode)
	{
		this.Init(groupName, asset, this._min, releaseMode);
	}

	public void Init(string groupName, GameObject asset, int min, MyPoolManager.PathData.ObjReleaseMode releaseMode)
	{
		this._groupName = groupName;
		this._asset = asset;
		this._min = min;
		this._releaseMode = releaseMode;
		// Only the shortfall is built, so min 5 with 2 existing builds 3, and a pool already at or
		// above min builds none.
		int num = min - this._myPoolObjects.Count;
		for (int i = 0; i < num; i++)
		{
			MyPoolObject myPoolObject = this.BuildObject(groupName, asset);
			myPoolObject.transform.parent = base.transform;
			myPoolObject.Init();
			myPoolObject.Disable();
			myPoolObject.transform.localPosition = Vector3.zero;
			myPoolObject.gameObject.SetActive(false);
			this._myPoolObjects.Add(myPoolObject);
		}
	}

	private MyPoolObject BuildObject(string groupName, GameObject asset)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(asset) as GameObject;
		MyPoolObject myPoolObject = gameObject.GetComponent<MyPoolObject>();
		if (null == myPoolObject)
		{
			myPoolObject = gameObject.AddComponent<MyPoolObject>();
		}
		myPoolObject.SetGroupName(this);
		return myPoolObject;
	}

	public MyPoolObject GetObject()
	{
		MyPoolObject myPoolObject = null;
		if (base.transform.childCount > 0)
		{
			// Any child counts as idle, so a child without MyPoolObject makes this return null.
			Transform child = base.transform.GetChild(0);
			myPoolObject = child.GetComponent<MyPoolObject>();
		}
		else
		{
			myPoolObject = this.BuildObject(this._groupName, this._asset);
			myPoolObject.transform.parent = base.transform;
			myPoolObject.Init();
			myPoolObject.Disable();
			myPoolObject.transform.localPosition = Vector3.zero;
			this._myPoolObjects.Add(myPoolObject);
		}
		if (null == myPoolObject)
		{
			return null;
		}
		myPoolObject.transform.parent = null;
		myPoolObject.gameObject.SetActive(true);
		return myPoolObject;
	}

	public void ReturnObject(MyPoolObject myPoolObject)
	{
		if (null == base.transform)
		{
			Debug.LogError("MyPoolGroup.cs ReturnObject transform is null");
			return;
		}
		if (null == myPoolObject)
		{
			LogManager.LogError("ReturnMyPoolObject error. myPoolObject is null. groupName : " + this._groupName, null);
			return;
		}
		if (!this._myPoolObjects.Contains(myPoolObject))
		{
			LogManager.LogError("ReturnMyPoolObject error. myPoolObject is not in group. groupName : " + this._groupName, null);
			return;
		}
		base.StartCoroutine(this.PutToPull(myPoolObject));
	}

	private IEnumerator PutToPull(MyPoolObject myPoolObject)
	{
		myPoolObject.Disable();

		// Yielding waits one frame; until then the object is neither a child nor active, so
		// DestroyUnusedObject in that frame sees a missing child and returns false.
		yield return false;

		myPoolObject.transform.parent = base.transform;
		myPoolObject.gameObject.SetActive(false);
	}

	public bool DestroyUnusedObject()
	{
		if (this._releaseMode == MyPoolManager.PathData.ObjReleaseMode.noRelease)
		{
			return false;
		}
		// Equal counts mean every tracked object is back as an idle child; one still handed out
		// blocks the release.
		if (base.transform.childCount == this._myPoolObjects.Count)
		{
			base.transform.DetachChildren();
			foreach (MyPoolObject myPoolObject in this._myPoolObjects)
			{
				UnityEngine.Object.Destroy(myPoolObject.gameObject);
			}
			this._myPoolObjects.Clear();
			return true;
		}
		return false;
	}

	private void OnDestroy()
	{
		// Destroys handed-out objects too, since the list holds every instance this group built.
		foreach (MyPoolObject myPoolObject in this._myPoolObjects)
		{
			if (!(null == myPoolObject) && !(null == myPoolObject.gameObject))
			{
				UnityEngine.Object.Destroy(myPoolObject.gameObject);
			}
		}
		this._myPoolObjects.Clear();
	}

	[SerializeField]
	private string _groupName;

	[SerializeField]
	private int _min;

	/// <summary>
	/// Not serialized, so only Init sets it.
	/// </summary>
	private MyPoolManager.PathData.ObjReleaseMode _releaseMode;

	[SerializeField]
	private GameObject _asset;

	private List<MyPoolObject> _myPoolObjects = new List<MyPoolObject>();
}
