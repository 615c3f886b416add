namespace BralaVio.FightCorpse.Scene
{
    public class ChallengeScene : NGameSence
    {
    }
}
