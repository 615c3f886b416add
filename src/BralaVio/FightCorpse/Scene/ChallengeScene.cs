using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene.Challenge;
using BralaVio.FightCorpse.HUD.Windows;

namespace BralaVio.FightCorpse.Scene
{
    public class ChallengeScene : NGameSence
    {
        // The challenge's drops go through 30010; the result window goes home, where the challenge window opens again.
        protected override void SubmitFuben()
        {
            CCMD30010 cmd = new CCMD30010();
            cmd.goods_str = string.Join("|", _pickDrops.ToArray());
            NetManager.Instance.SendData(30010, cmd);
            ChallengeManager.Instance.isBack = true;
            ShowWindow("ChallengeResultWindow").GetComponent<ChallengeResultWindow>().ShowData(_areaIndex, _killCount * 100, 0, 1);
        }
    }
}
