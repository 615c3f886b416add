using UnityEngine;

// fromPos: 起始点坐标
// targetPos: 目标点坐标
// speed: 速度
// isText: 是否逻辑显示移动
public delegate void PlayerMoveDelegateEvent(int id, Vector2 fromPos, Vector2 targetPos, int speed, bool isText);
