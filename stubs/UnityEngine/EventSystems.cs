// Stands in for the Unity engine's UI event system (UnityEngine.EventSystems): components the game adds by type only.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }

    public class StandaloneInputModule : MonoBehaviour
    {
    }
}
