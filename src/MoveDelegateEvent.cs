/*
 * Void callback that receives a single Unity Vector3 position argument.
 */
using UnityEngine;

public delegate void MoveDelegateEvent(Vector3 pos);
