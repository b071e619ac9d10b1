/*
 * Pooled-object component for MyPoolManager's groups. It behaves like MyPoolManager2.PoolObject
 * but records the name of its MyPoolGroup. The enabled flag marks use and is set false in Awake.
 */
using UnityEngine;

public class MyPoolObject : MonoBehaviour
{
	private string _groupName;
	public string GroupName
	{
		get { return _groupName; }
	}

	public bool IsEnabled
	{
		get { return enabled; }
	}

	void Awake()
	{
		enabled = false;
	}

	public void SetGroupName(MyPoolGroup group)
	{
		_groupName = group.GroupName;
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
