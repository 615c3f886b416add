/// <summary>
/// Handler contract with six parameterless hooks: initialize, update, HUD, late update, dispose,
/// disconnect.
/// </summary>
public interface IGameHandler
{
    void OnInitialize();
    void OnUpdate();
    void OnHUD();
    void OnLateUpdate();
    void OnDispose();
    void OnDisconnect();
}
