/*
 * Builds names such as Role_1_3 from sex 1 and subtype 3.
 */
namespace BralaVio.FightCorpse.Scene.Weapon
{
    public class NWeaponManager
    {
        public string GetAnimationControll(int subtype, int sex)
        {
            return "Role_" + sex + "_" + subtype;
        }
    }
}
