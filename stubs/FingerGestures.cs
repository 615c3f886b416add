// Stands in for FingerGestures: the static finger events the game subscribes to. The host raises them when it feeds a touch.
using UnityEngine;

public static class FingerGestures
{
    public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
    public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
    public delegate void FingerMoveEventHandler(int fingerIndex, Vector2 fingerPos);

    public static event FingerDownEventHandler OnFingerDown;
    public static event FingerUpEventHandler OnFingerUp;
    public static event FingerMoveEventHandler OnFingerMoveBegin;

    public static void RaiseFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        if (OnFingerDown != null)
        {
            OnFingerDown(fingerIndex, fingerPos);
        }
    }

    public static void RaiseFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        if (OnFingerUp != null)
        {
            OnFingerUp(fingerIndex, fingerPos, timeHeldDown);
        }
    }

    // A fresh world (Host.Reset) starts with no subscribers.
    internal static void Reset()
    {
        OnFingerDown = null;
        OnFingerUp = null;
        OnFingerMoveBegin = null;
    }
}
