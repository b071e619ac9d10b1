using UnityEngine;

/// <summary>
/// Callback type that receives a Unity Collision with its contact details.
/// </summary>
public delegate void DelegateCollision(Collision collision);
