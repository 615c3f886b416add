using System;

namespace BralaVio.FightCorpse.Scene.Weapon
{
    public class NWeaponManager
    {
        public string GetAnimationControll(int subtype, int sex)
        {
            throw new NotImplementedException("equipment and HUD");
        }
    }
}
