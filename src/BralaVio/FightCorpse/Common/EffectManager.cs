/*
 * Spawns a named effect at a world position through ResourcesManager, and can turn it to face a
 * given direction.
 */
using UnityEngine;

namespace BralaVio.FightCorpse.Common
{
    public class EffectManager
    {
        private static readonly EffectManager _instance = new EffectManager();

        public static EffectManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public GameObject ShowEffect(Vector3 pos, string name)
        {
            return BrateLix.Resources.ResourcesManager.Instance.InstantiateEffect(name, pos);
        }

        public GameObject ShowEffect(Vector3 pos, string name, Vector3 forward)
        {
            GameObject effect = ShowEffect(pos, name);
            // Rotates the effect so its local z axis points along forward; this relies on the
            // first overload returning an object.
            effect.transform.forward = forward;
            return effect;
        }
    }
}
