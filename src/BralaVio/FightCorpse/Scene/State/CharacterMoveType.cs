/*
 * Separates walking from running as a character's kind of move.
 */
namespace BralaVio.FightCorpse.Scene.State
{
    public enum CharacterMoveType
    {
        WALK,
        RUN,
    }
}
