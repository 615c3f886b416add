/*
 * Void callback that receives the Vector3 position named explodePos.
 */
using UnityEngine;

public delegate void OnExplodeColliderDelegateEvent(Vector3 explodePos);
