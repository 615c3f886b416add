using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene;
using BrateLix.Scene.Challenge;
using BralaVio.FightCorpse.HUD.Windows;

namespace BralaVio.FightCorpse.Scene
{
    public class ChallengeScene : NGameSence
    {
        private int _gold;

        // 30009 makes the challenge's drop pool, which its monsters drop from as a stage's from 12005's.
        public override void InitInfo()
        {
            NetManager.Instance.OnReceiveServerData += OnChallengeData;
            NetManager.Instance.SendData(30009, null);
            NetManager.Instance.OnReceiveServerData -= OnChallengeData;
            base.InitInfo();
        }

        private void OnChallengeData(int cmd, BaseCommand data)
        {
            if (cmd == 30009)
            {
                SceneManager.Instance.dropList = ((SCMD30009)data).drop;
            }
            else if (cmd == 30010)
            {
                _gold = ((SCMD30010)data).gold;
            }
        }

        // The challenge's drops go through 30010, whose gold the result shows; the result window goes home, where the challenge window opens again.
        protected override void SubmitFuben()
        {
            CCMD30010 cmd = new CCMD30010();
            cmd.goods_str = string.Join("|", _pickDrops.ToArray());
            NetManager.Instance.OnReceiveServerData += OnChallengeData;
            NetManager.Instance.SendData(30010, cmd);
            NetManager.Instance.OnReceiveServerData -= OnChallengeData;
            ChallengeManager.Instance.isBack = true;
            ShowWindow("ChallengeResultWindow").GetComponent<ChallengeResultWindow>().ShowData(_areaIndex, _killCount * 100, _gold, 1);
        }
    }
}
