/*
 * Void callback that receives a single Unity Vector2 position argument.
 */
using UnityEngine;

public delegate void OnPositionUpdateDelegateEvent(Vector2 pos);
