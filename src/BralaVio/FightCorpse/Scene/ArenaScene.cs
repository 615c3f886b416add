using BrateLix.Scene;
using BrateLix.Scene.Arena;

namespace BralaVio.FightCorpse.Scene
{
    public class ArenaScene : NGameSence
    {
        // Home, where the arena window opens again.
        protected override void SubmitFuben()
        {
            ArenaManager.Instance.isBack = true;
            SceneManager.Instance.EnterHomeScence();
        }
    }
}
