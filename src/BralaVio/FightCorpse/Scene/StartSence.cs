using BrateLix.Scene;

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

        private void OnDataInited()
        {
            MainManager.Instance.OnDataInited = null;
            SceneManager.Instance.EnterHomeScence();
        }
    }
}
