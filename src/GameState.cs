/// <summary>
/// Five game states, from GET_GAME_IP through LOGINING and LOGINED to ENTER_SENCE.
/// </summary>
public enum GameState
{
    GET_GAME_IP,
    LOGINING,
    LOGIN_FAILE,
    LOGINED,
    ENTER_SENCE
}
