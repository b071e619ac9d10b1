/*
 * Inspector-set parameters for a normal action unit: control type, force and added force, a time,
 * high mark and keep-high time, several flags and a sound name, all exposed read-only under the
 * normal unit type.
 */
using UnityEngine;

public class CharacterActionUnitControllerNormal : ACharacterActionUnitController 
{
    [SerializeField] private CharacterControlType _characterControlType;
	[SerializeField] private float _force;
	[SerializeField] private float _addForce;
	/// <summary>
	/// The Time property divides this by 1000, so an inspector value of 250 is read as 0.25.
	/// </summary>
	[SerializeField] private float _time;	
    [SerializeField] private float _highMark;
    [SerializeField] private float _keepHighTime;
    [SerializeField] private bool _resetAddForceOnStart;
    [SerializeField] private bool _isInvincibleJumpDown;
    /// <summary>
    /// These initializers give new components true here and Jump as the sound name until they are
    /// edited in the inspector.
    /// </summary>
    [SerializeField] private bool _playJumpDownAnimation = true;
    [SerializeField] private string _soundName = "Jump";
	
	public float Force { get { return _force; } }
	public float AddForce { get { return _addForce; } }
	public float Time { get { return _time/1000f; } }
    public float HighMark { get { return _highMark; } }
    public float KeepHighTime { get { return _keepHighTime; } }
	public bool ResetAddForceOnStart { get { return _resetAddForceOnStart; } }
	public bool PlayJumpDownAnimation { get { return _playJumpDownAnimation; } }
    public bool IsInvincibleJumpDown { get { return _isInvincibleJumpDown; } }
    public string SoundName { get { return _soundName; } }
    public CharacterControlType CharacterControlType { get { return _characterControlType; } }
	
	public override CharacterActionUnitType GetCharacterActionUnitType()
	{
		return CharacterActionUnitType.normal;
	}
}
