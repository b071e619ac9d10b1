using UnityEngine;

/// <summary>
/// Callback type that receives the other Collider in a Unity trigger contact.
/// </summary>
public delegate void DelegateCollider(Collider other);
