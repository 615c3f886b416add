// Stands in for the Unity engine: UnityEngine.Events callback delegates.
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
}
