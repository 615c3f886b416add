using BrateLix.HUD.Windows;
using BrateLix.Scene;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class FuBenEndTimerWin : BaseWindow
    {
        public static FuBenEndTimerWin Instance;
        public UILabel labResult;
        public int score;
        public int star;

        public override void OnAwake()
        {
            base.OnAwake();
            Instance = this;
        }

        // The fight's result for a few seconds, then the home, where the world map opens again.
        public void ShowFightOverPanel()
        {
            labResult.text = new string('*', star) + " " + score;
            CancelInvoke("BackHome");
            Invoke("BackHome", 3f);
        }

        private void BackHome()
        {
            SceneManager.Instance.isBack = true;
            SceneManager.Instance.EnterHomeScence();
        }
    }
}
