// 玩家按角度移动委托
public delegate void OnPlayerMoveByAngleDelegateEvent(int id, int speed, int angle);
