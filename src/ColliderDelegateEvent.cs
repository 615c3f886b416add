/*
 * Void callback that receives the Unity Collider passed as other.
 */
using UnityEngine;

public delegate void ColliderDelegateEvent(Collider other);
