namespace BralaVio.FightCorpse.Scene
{
    public class ArenaScene : NGameSence
    {
    }
}
