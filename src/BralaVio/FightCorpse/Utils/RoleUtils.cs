using System;
using UnityEngine;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.VO.Role;

namespace BralaVio.FightCorpse.Utils
{
    public static class RoleUtils
    {
        public static Shader mUIShader;

        public static GameObject CreateRole(RoleVO vo, GameObject role)
        {
            throw new NotImplementedException("home scene");
        }

        public static void ChangeRole(EquipVO vo, GameObject role)
        {
            throw new NotImplementedException("equipment and HUD");
        }
    }
}
