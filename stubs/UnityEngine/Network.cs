// Stands in for the Unity engine: network reachability. The stand-in has no network (the game's server is local).
namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }
}
