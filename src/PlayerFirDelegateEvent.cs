/*
 * Void callback receiving id, a Vector2 start position, a float rote, skillId.
 */
using UnityEngine;

public delegate void PlayerFireDelegateEvent(int id, Vector2 fromPos, float rote, int skillId);
