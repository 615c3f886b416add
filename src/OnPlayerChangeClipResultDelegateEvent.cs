/*
 * Void callback receiving id, a Vector2 start position, state, curNum, totalNum.
 */
using UnityEngine;

public delegate void OnPlayerChangeClipResultDelegateEvent(int id, Vector2 fromPos, int state, int curNum, int totalNum);
