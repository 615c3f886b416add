/*
 * Loads assets from Unity Resources under fixed folders (UI, Effect, Weapon, Animator, Texture,
 * Icon/Goods, Icon/Skill) or a caller-given path, caching each by its full path until Initialize
 * or UnInitialize clears the cache. The Instantiate helpers clone the cached prefab, name the
 * clone and place it. The texture and animator helpers return the cached asset itself rather than
 * a copy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BrateLix.Resources
{
    public class ResourcesManager
    {
        private static readonly ResourcesManager _instance = new ResourcesManager();

        private Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        public static ResourcesManager Instance
        {
            get
            {
                return ResourcesManager._instance;
            }
        }

        public void Initialize()
        {
            _cache.Clear();
        }

        public void UnInitialize()
        {
            // The cache is cleared first so it no longer references the assets that
            // UnloadUnusedAssets should free.
            _cache.Clear();
            UnityEngine.Resources.UnloadUnusedAssets();
        }

        private T Load<T>(string path) where T : Object
        {
            Object res;
            // A failed load is cached too, as null, so later calls for that path return null
            // without asking Resources again. Because the key is the path alone, loading the same
            // path as another type gets null from the as cast.
            if (!_cache.TryGetValue(path, out res))
            {
                res = UnityEngine.Resources.Load(path, typeof(T));
                _cache[path] = res;
            }
            return res as T;
        }

        private GameObject Instantiate(string path, string name)
        {
            GameObject go = Object.Instantiate(Load<GameObject>(path));
            go.name = name;
            return go;
        }

        public GameObject InstantiateGameObject(string path, Vector3 position, Vector3 eulerAngles, Vector3 scale)
        {
            // Names the clone after the last path segment, so "Skill/Fire" gives "Fire"; a path
            // with no '/' keeps its whole text, since LastIndexOf returns -1 and the substring
            // starts at 0.
            GameObject go = Instantiate(path, path.Substring(path.LastIndexOf('/') + 1));
            go.transform.position = position;
            go.transform.eulerAngles = eulerAngles;
            go.transform.localScale = scale;
            return go;
        }

        public GameObject InstantiateHUDObject(string name)
        {
            return Instantiate("UI/" + name, name);
        }

        public GameObject InstantiateEffect(string name, Vector3 position)
        {
            GameObject go = Instantiate("Effect/" + name, name);
            go.transform.position = position;
            return go;
        }

        public GameObject InstantiateWeapon(string modelId, Vector3 position)
        {
            GameObject go = Instantiate("Weapon/" + modelId, modelId);
            go.transform.position = position;
            return go;
        }

        public RuntimeAnimatorController InstantiateAnimatorController(string path)
        {
            return Load<RuntimeAnimatorController>("Animator/" + path);
        }

        public Texture LoadTexture(string path)
        {
            return Load<Texture>("Texture/" + path);
        }

        public Texture LoadGoodsIcon(string name)
        {
            return Load<Texture>("Icon/Goods/" + name);
        }

        public Texture LoadSkillIcon(string name)
        {
            return Load<Texture>("Icon/Skill/" + name);
        }
    }
}
