using UnityEngine;

namespace BralaVio.FightCorpse.Scene.Skill
{
    public class ItemPool
    {
        private static readonly ItemPool _instance = new ItemPool();

        public static ItemPool Instance
        {
            get
            {
                return _instance;
            }
        }

        // The bullets destroy themselves (BaseActItem.Dispose), so each search makes a new "Skill/<key>".
        public GameObject Search(string key)
        {
            return BrateLix.Resources.ResourcesManager.Instance.InstantiateGameObject("Skill/" + key, Vector3.zero, Vector3.zero, Vector3.one);
        }
    }
}
