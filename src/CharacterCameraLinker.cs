/*
 * Moves the object it is attached to along x each frame, after the current character has moved. In
 * Camera mode it advances by the character's horizontal speed; in Character mode it snaps to the
 * character's x minus a fixed offset. Init must run before Enable, because once enabled LateUpdate
 * reads the character manager.
 */
using UnityEngine;
using SmoothMoves;

public class CharacterCameraLinker : MonoBehaviour 
{
	AttachMode _attachMode;

	public enum AttachMode
	{
		Camera, 
		Character
	}

	public AttachMode CameraAttachMode
	{
		get
		{
			return _attachMode;
		}
	}

	public void SetCameraAttachMode (AttachMode mode)
	{
		_attachMode = mode;
	}


	float _characterOffsetX;
	PlayCharacterManager _playCharacterManager;

	bool _isEnabled;

	public void Enable ()
	{
		_isEnabled = true;
	}

	public void Disable ()
	{
		_isEnabled = false;
	}

	public void Init (PlayCharacterManager playCharacterManager, float characterOffsetX)
	{
		_playCharacterManager = playCharacterManager;
		_characterOffsetX = characterOffsetX;
	}

	void LateUpdate ()
	{
		if (_isEnabled == false)
			return;

		var character = _playCharacterManager.CurrCharacter;

		if (null == character)
			return;

		if (AttachMode.Camera == _attachMode)
		{
			// The step scales with frame time; for example, a speed of 300 per second over a 0.02
			// s frame moves the object 6 units.
			base.transform.Translate (Vector3.right * character.MoveController.SpeedX * Time.deltaTime);
		}
		else if (AttachMode.Character == _attachMode)
		{
			// This also zeroes y and z; for example, a character at x=500 with an offset of 120
			// puts this object at (380, 0, 0).
			base.transform.position = Vector3.right * (character.transform.position.x - _characterOffsetX);
		}
	}
}
