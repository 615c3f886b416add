/*
 * Shares one pool of Component lists: Get borrows a list and Release hands it back, so callers can
 * reuse lists instead of allocating new ones each time.
 */
namespace UGUI
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;

    internal static class ComponentListPool
    {
		private static readonly ObjectPool<List<Component>> s_ComponentListPool = new ObjectPool<List<Component>>(null, l => l.Clear());

        public static List<Component> Get()
        {
            return s_ComponentListPool.Get();
        }

        public static void Release(List<Component> toRelease)
        {
            s_ComponentListPool.Release(toRelease);
        }
    }
}
