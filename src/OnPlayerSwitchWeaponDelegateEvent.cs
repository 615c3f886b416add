/*
 * Void callback receiving id, a Vector2 start position, weaponId and state.
 */
using UnityEngine;

public delegate void OnPlayerSwitchWeaponDelegateEvent(int id, Vector2 fromPos, int weaponId, int state);
