using UnityEngine;
using BrateLix.Scene.Common;

// 玩家点击屏幕的X，Y位置
public delegate void OnPlayerMoveByJoyDelegateEvent(int id, Vector3 fromPos, Vector3 targetPos, int type);
