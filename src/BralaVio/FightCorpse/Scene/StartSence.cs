using System.Collections.Generic;
using LitJson;
using BrateLix.Local;
using BrateLix.Scene;
using BrateLix.Scene.Map;
using BrateLix.Scene.VO.map;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.Scene.NewStep;

namespace BralaVio.FightCorpse.Scene
{
    public class StartSence : GameScene
    {
        public override void OnSceneLoaded()
        {
            base.OnSceneLoaded();
            ShowWindow("SceneLoadingWindow");
            MainManager.Instance.OnDataInited = OnDataInited;
            MainManager.Instance.InitData();
        }

        // The guide steps done (kept by 30001) are restored; a player whose first step is pending
        // sees the intro, then goes to the tutorial map (type 5), others home.
        private void OnDataInited()
        {
            MainManager.Instance.OnDataInited = null;
            JsonData player = new BaseModle().PLAYER_INFO;
            if (player.ContainsKey("step"))
            {
                NewStepManager.Instance.UpdateNewStep(new List<string>(player["step"].ToString().Split('|')));
            }
            if (NewStepManager.Instance.CheckNewStep(NEW_STEP.NEW_STEP_SCENE_START))
            {
                foreach (CityVO city in MapManager.Instance.CityDic.Values)
                {
                    foreach (MapVO map in city.maps)
                    {
                        if (map.type == 5)
                        {
                            // the intro slides come first; their end enters the tutorial
                            PianTouWindow intro = ShowWindow("PianTouWindow").GetComponent<PianTouWindow>();
                            intro.PianTouEndDelegateEvent = delegate { SceneManager.Instance.RequestEnterScence(city.id, map.id); };
                            return;
                        }
                    }
                }
            }
            SceneManager.Instance.EnterHomeScence();
        }
    }
}
