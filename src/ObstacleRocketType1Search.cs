/*
 * Shows a search marker and plays an alarm for a set duration. Meanwhile Update keeps a supplied
 * transform, the rocket's root, at the current character's height. When time is up, it stops the
 * alarm, hides itself and calls the end callback.
 */
using UnityEngine;

public class ObstacleRocketType1Search : MonoBehaviour
{
	[SerializeField] private Renderer _renderer;

	private Vector3 _originalLocalPosition;
	private DefaultDelegate _onEndDelegate;
	private Transform _movingTransform;

	private void Awake()
	{
		this._originalLocalPosition = this.transform.localPosition;
	}

	public void Run(Transform movingTransform, float duration, DefaultDelegate onEndDelegate)
	{
		this._movingTransform = movingTransform;
		this._onEndDelegate = onEndDelegate;

		this.Enable();
		this.Invoke("OnEndRun", duration);

		Play.Instance.EffectController.PlayEffect("Obstacle_Missile_Alarm", null);
	}

	private void OnEndRun()
	{
		Play.Instance.EffectController.StopEffect("Obstacle_Missile_Alarm");

		this.Disable();

		if ( null != this._onEndDelegate )
		{
			this._onEndDelegate();
		}
	}

	public void Enable()
	{
		this._renderer.enabled = true;
		// enabled gates Update, so the transform follows the character only while a search runs.
		this.enabled = true;
	}

	public void Disable()
	{
		this._renderer.enabled = false;
		this.enabled = false;
		// Cancelling the pending OnEndRun means an aborted search never fires the end callback.
		this.CancelInvoke("OnEndRun");
	}

	private void Update()
	{
		Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
		float characterY = character.transform.position.y;

		// When the character is at or above screen height, the transform keeps its last y; for
		// example, a jump off the top leaves the rocket at the last height below it.
		if ( characterY >= Common.ScreenHeight )
		{
			return;
		}

		Vector3 position = this._movingTransform.position;
		position.y = characterY;

		this._movingTransform.position = position;
	}
}
