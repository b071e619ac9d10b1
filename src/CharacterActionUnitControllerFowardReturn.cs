/*
 * Inspector-set parameters for a forward-then-return action unit: forward and return forces, their
 * accelerations, a return duration and a control type, exposed read-only and tagged with the
 * fowardReturn unit type.
 */
using UnityEngine;

public class CharacterActionUnitControllerFowardReturn : ACharacterActionUnitController 
{
	[SerializeField] private Vector2 _forwardAccelerationForce;
	[SerializeField] private Vector2 _fowardForce;
	[SerializeField] private Vector2 _returnAccelerationForce;
	[SerializeField] private Vector2 _returnForce;
	/// <summary>
	/// Returned as entered, with no unit conversion, unlike Time on the normal unit which divides
	/// by 1000.
	/// </summary>
	[SerializeField] private float _returnDuration;
	[SerializeField] private CharacterControlType _characterControlType;
	
	public override CharacterActionUnitType GetCharacterActionUnitType()
	{
		return CharacterActionUnitType.fowardReturn;
	}
	
	public Vector2 ForwardAccelerationForce { get { return _forwardAccelerationForce; } }
	public Vector2 ReturnAccelerationForce { get { return _returnAccelerationForce; } }
	public Vector2 ForwardForce { get { return _fowardForce; } }
	public Vector2 ReturnForce { get { return _returnForce; } }
	public float ReturnDuration { get { return _returnDuration; } }
	public CharacterControlType CharacterControlType { get { return _characterControlType; } }
}
