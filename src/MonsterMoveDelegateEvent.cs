/*
 * Void callback that receives an int id, an int speed, and a Vector2 position.
 */
using UnityEngine;

public delegate void MonsterMoveDelegateEvent(int id, int speed, Vector2 pos);
