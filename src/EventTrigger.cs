/*
 * In-game trigger volume. When an object on the character layer enters it, it reports itself to
 * EventTriggerManager by name, then disables itself, turning off its collider and renderers.
 */
using UnityEngine;

public class EventTrigger : MyInGameObject
{
	public string Name
	{
		get
		{
			return _name;
		}
	}
	
	private void Awake()
	{
		if (null != _collisionDetector)
		{
			// Forwarding is wired only when a detector is assigned.
			_collisionDetector.OnTriggerEnterDel = OnTriggerEnter;
		}
	}
	
	protected override void OnMyEnable()
	{
		_collider.enabled = true;
	}
	
	protected override void OnMyDisable()
	{
		_collider.enabled = false;
		
		foreach (Renderer renderer in _renderers)
		{
			renderer.enabled = false;
		}
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (LayerMask.NameToLayer(Common.LayerNameCharacter) == other.gameObject.layer)
		{
			EventTriggerManager.Instance.OnEventTrigger(this);
			Disable();
		}
	}
	
	[SerializeField]
	private CollisionDetector _collisionDetector;
	
	[SerializeField]
	private Collider _collider;
	
	[SerializeField]
	private Renderer[] _renderers;
	
	[SerializeField]
	private string _name;
}
