using System;
using BrateLix.Scene.Characters;

namespace BralaVio.FightCorpse.Scene.Characters.Player
{
    public class PlayerCharacter : Character
    {
        public InputType lockInput;

        public override CharacterType CharacterType
        {
            get { return CharacterType.PLAYER; }
        }

        public void UserSkill(int skillId, int level)
        {
            throw new NotImplementedException("tutorial and fight");
        }

        public void LockPlayerInput(InputType type)
        {
            lockInput = type;
        }
    }
}
