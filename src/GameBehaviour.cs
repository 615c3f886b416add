using UnityEngine;

/// <summary>
/// Forwards Unity's Awake and Start to the virtual OnAwake and OnStart for subclasses to override.
/// </summary>
public class GameBehaviour : MonoBehaviour
{
    void Awake()
    {
        OnAwake();
    }

    void Start()
    {
        OnStart();
    }

    public virtual void OnAwake()
    {
    }

    public virtual void OnStart()
    {
    }
}
