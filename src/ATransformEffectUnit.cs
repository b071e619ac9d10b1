/*
 * Adds placement settings to effect units. Subclasses pass the transform they spawned or hold to
 * SetTransform during play. SetTransform positions it relative to the owner or the camera
 * container, reparents it and applies the serialized scale.
 */
using System;
using UnityEngine;

/// <summary>
/// Transform이 설정되는거 같은 작업을 한다.
/// </summary>
[Serializable]
public abstract class ATransformEffectUnit : AEffectUnit
{
	public enum SpriteEffectChildType
    {
        none,
        childOfOwner,
        childOfCameraContainer,
    }

    public enum SpriteEffectOffsetType
    {
        offsetByOwner,
        offsetByCameraContainer,
    }

	public SpriteEffectChildType ChildType
	{
		get
		{
			return _childType;
		}
	}

	public SpriteEffectOffsetType OffsetType
	{
		get
		{
			return _offsetType;
		}
	}

	public Vector3 Offset
	{
		get
		{
			return _offset;
		}
	}

	public Vector3 Scale
	{
		get
		{
			return _scale;
		}
	}
	
	/// <summary>
	/// Position is set before reparenting, and Unity's parent setter keeps world position, so the
	/// placement survives the parent change. For example, offset (0,1,0) with offsetByOwner puts
	/// the sprite at the owner's local point one unit up, in world space.
	/// </summary>
	protected void SetTransform(Transform owner, Transform cameraContainer, Transform sprite)
	{
		switch (_offsetType)
        {
        case SpriteEffectOffsetType.offsetByOwner:
			sprite.position = owner.TransformPoint(_offset);
            break;
        case SpriteEffectOffsetType.offsetByCameraContainer:
			sprite.position = cameraContainer.TransformPoint(_offset);
            break;
        }

        switch (_childType)
        {
        case SpriteEffectChildType.none:
            sprite.parent = null;
            break;
        case SpriteEffectChildType.childOfOwner:
            sprite.parent = owner;
            break;
        case SpriteEffectChildType.childOfCameraContainer:
            sprite.parent = cameraContainer;
            break;
        }

        // Set after reparenting, so the scale is relative to the new parent, or to the world when
        // the child type is none.
        sprite.localScale = _scale;
	}
	
	[SerializeField]
    private SpriteEffectChildType _childType;

    [SerializeField]
    private SpriteEffectOffsetType _offsetType;

    [SerializeField]
    private Vector3 _offset;

    [SerializeField]
    private Vector3 _scale = Vector3.one;
}
