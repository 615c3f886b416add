/*
 * A GameScene subclass with no members of its own.
 */
using BrateLix.Scene;

namespace BralaVio.FightCorpse.Scene
{
    public class CreateRoleScene : GameScene
    {
    }
}
