using UnityEngine;

// 玩家进战 状态

public delegate void OnPlayerJinZhanDelegateEvent(int id, Vector2 fromPos, float rote, int state);
