/*
 * Serializable named offset that GetPosition turns into a world position.
 */
using System;
using UnityEngine;

[Serializable]
public class TransformPositionData
{
	public string Name
	{
		get
		{
			return this._name;
		}
	}

	public TransformPositionData.TransformPositionOffsetType OffsetType
	{
		get
		{
			return this._offsetType;
		}
	}

	public Vector3 Offset
	{
		get
		{
			return this._offset;
		}
	}

	/// <summary>
	/// Converts _offset from the local space of owner or cameraContainer, chosen by _offsetType;
	/// only the chosen transform is read, and any other enum value yields Vector3.zero.
	/// </summary>
	public Vector3 GetPosition(Transform owner, Transform cameraContainer)
	{
		Vector3 zero = Vector3.zero;
		switch (this._offsetType)
		{
		case TransformPositionData.TransformPositionOffsetType.offsetByOwner:
			zero = owner.TransformPoint(this._offset);
			break;
		case TransformPositionData.TransformPositionOffsetType.offsetByCameraContainer:
			zero = cameraContainer.TransformPoint(this._offset);
			break;
		}
		return zero;
	}

	[SerializeField]
	private string _name;

	/// <summary>
	/// Chooses which transform GetPosition uses as the frame for the offset.
	/// </summary>
	[SerializeField]
	private TransformPositionData.TransformPositionOffsetType _offsetType;

	[SerializeField]
	private Vector3 _offset;

	public enum TransformPositionOffsetType
	{
		offsetByOwner,
		offsetByCameraContainer
	}
}
