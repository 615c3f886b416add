/*
 * Fills SceneManager.senceDic from the scenes config that LocalDataManager loads, and clears it
 * again.
 */
using LitJson;
using BrateLix.LocalData;
using BrateLix.Scene.VO;

namespace BrateLix.Scene
{
    public class GameManager
    {
        private static readonly GameManager _instance = new GameManager();

        public static GameManager Instance
        {
            get
            {
                return GameManager._instance;
            }
        }

        public void Initialize()
        {
            JsonData scenes = LocalDataManager.Instance.LoadScenesConfig();
            // With no config, the dictionary is left as it was.
            if (scenes == null)
            {
                return;
            }
            foreach (JsonData item in scenes)
            {
                // Each entry goes through JSON text into a SceneInfoVo; a later entry with the
                // same id replaces the earlier one.
                SceneInfoVo vo = JsonMapper.ToObject<SceneInfoVo>(item.ToJson());
                SceneManager.Instance.senceDic[vo.id] = vo;
            }
        }

        public void UnInitialize()
        {
            SceneManager.Instance.senceDic.Clear();
        }
    }
}
