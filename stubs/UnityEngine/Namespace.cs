// Stands in for the Unity engine: placeholder so the build starts.
namespace UnityEngine { }
