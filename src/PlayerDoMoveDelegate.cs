/*
 * Void callback that receives an int id and a Vector2 path list.
 */
using System.Collections.Generic;
using UnityEngine;

public delegate void PlayerDoMoveDelegateEvent(int id, List<Vector2> path);
