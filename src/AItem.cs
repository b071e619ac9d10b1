/*
 * Base class for pickup items placed along the run. On enable it shows its renderers and collider,
 * saves its parent, and checks once a second whether it has fallen more than 100 units behind the
 * camera container on x, returning itself to the pool if so. Each frame, while a shared static
 * magnet flag or its own force flag is set, it detaches from its parent and moves toward a named
 * point on the current character when close enough; otherwise it re-attaches to the saved parent.
 * Subclasses extend it through OnAwake and OnMyTriggerEnter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class AItem : MyInGameObject
{
	[SerializeField]
	private Renderer[] _renderers;
	[SerializeField]
	private float _startMagneticRange;
	[SerializeField]
	private float _magneticSpeed;
	
	/// <summary>
	/// Name of the TransformPositionData on the character whose position is the attraction target.
	/// </summary>
	[SerializeField]
	private string _magneticTransformPositionDataName;
	
	protected AItem()
	{
		
	}
	
	/// <summary>
	/// Shared by every item: setting either static flag makes all items magnetic in Update at once.
	/// </summary>
	public static bool isMagnetic = false;
	public static bool isFlyMagnetic;
	
	/// <summary>
	/// Recorded on each enable so Update can restore it once magnetism ends.
	/// </summary>
	private Transform _originalParent;
	
	/// <summary>
	/// Cleared in OnMyDisable so that a pooled item reused later does not start out magnetic.
	/// </summary>
	private bool _isForceMagnetic;
	
	private Transform _transform;
	
	protected Transform Transform
	{
		get
		{
			return _transform;
		}
	}

	protected override void OnInit()
	{
		base.OnInit();
		useGUILayout = false;
		// The transform is cached before OnAwake runs, so subclass OnAwake code can already use
		// Transform.
		_transform = transform;
		OnAwake();
	}
	
	protected virtual void OnAwake()
	{
	}
	
	public bool IsForceMagnetic
	{
		get
		{
			return _isForceMagnetic;
		}
		set
		{
			_isForceMagnetic = value;
		}
	}
	
	
    void OnTriggerEnter(Collider Col)
	{
		OnMyTriggerEnter(Col);
	}
	
	protected virtual void OnMyTriggerEnter(Collider Col)
	{
		
	}

    protected override void OnMyEnable()
    {
        base.OnMyEnable();
		
		foreach(Renderer renderer in _renderers)
		{
        	renderer.enabled = true;
		}
		
		if (null != collider)
		{
			collider.enabled = true;
		}
		// Callers such as CoinItem.Change set the parent before calling Enable, so this records
		// the tile the item was placed under.
		_originalParent = _transform.parent;
		
		// First check after one second, then every second; OnMyDisable cancels it.
		InvokeRepeating("UpdateDisableInvoke", 1f, 1f);
    }

    protected override void OnMyDisable()
    {
        base.OnMyDisable();
		
		_isForceMagnetic = false;

        foreach (Renderer renderer in _renderers)
		{
        	renderer.enabled = false;
		}

		if (null != collider)
		{
			collider.enabled = false;
		}
		
		CancelInvoke("UpdateDisableInvoke");
    }

	private void UpdateDisableInvoke()
	{
		if (null != Play.Instance)
		{
			// Example: item x 50, camera x 200 gives diff -150, which is below -100, so the item
			// is returned; item x 150 gives -50 and it stays.
			float diff = _transform.position.x - Play.Instance.MainCameraContainerTransform.position.x;
			if (diff < -100 )
			{
				MyPoolObject po = GetComponent<MyPoolObject>();
				Play.Instance.PoolManager.ReturnObject(po);
				
				// With no arguments this cancels every Invoke on this component, including
				// subclass ones such as UpdateChangeInvoke.
				CancelInvoke();
			}
		}
	}
	
	/// <summary>
	/// Coroutine form of the same behind-camera check; yield break ends it after the item is
	/// returned.
	/// </summary>
	private IEnumerator UpdateDisable()
	{
		while(true)
		{
			yield return new WaitForSeconds(1f);
			
			if (null != Play.Instance)
			{
				float diff = _transform.position.x - Play.Instance.MainCameraContainerTransform.position.x;
				if (diff < -100 )
				{
					MyPoolObject po = GetComponent<MyPoolObject>();
	
					Play.Instance.PoolManager.ReturnObject(po);
					
					yield break;
				}
			}
		}
	
	}
	
	void Update()
	{
		if (AItem.isMagnetic || isFlyMagnetic || _isForceMagnetic)
		{
			
			
			if (null != _transform.parent)
			{
				// Detaching makes the movement below world-space only, so the item no longer also
				// moves with its tile.
				_transform.parent = null;
			}
			
			Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
            TransformPositionData charTrfPosData = character.TransformPositionDataController.GetTransformPositionData(_magneticTransformPositionDataName);
            Vector3 charPos = charTrfPosData.GetPosition(character.transform, Play.Instance.MainCameraContainerTransform);
			
			// Vector from the target to the item; it is negated below to point toward the target.
			Vector3 a =  base.transform.position - charPos;
			
			float distance = Vector3.Distance(_transform.position, character.transform.position);
			if (distance <= _startMagneticRange)
			{
				a = a * -1;
				// Skips the division when the item already sits exactly on the target.
				if (0f != a.magnitude)
				{
					// Example: a = (3,4,0), magnitude 5, speed 10, deltaTime 0.02 gives b =
					// (0.12,0.16,0), a 0.2 unit step.
					Vector3 b = a / a.magnitude * _magneticSpeed * Time.deltaTime;
					_transform.position += b;
				}
			}
		}
		else
		{
			// Re-parents only when the item is currently detached and a parent was saved on
			// enable.
			if (null == base.transform.parent && null != _originalParent)
			{
				_transform.parent = _originalParent;
			}
		}
	}
}
