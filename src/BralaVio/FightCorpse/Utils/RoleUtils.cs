using System;
using UnityEngine;
using BrateLix.Resources;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.VO.Role;

namespace BralaVio.FightCorpse.Utils
{
    public static class RoleUtils
    {
        public static Shader mUIShader;

        public static GameObject CreateRole(RoleVO vo, GameObject role)
        {
            if (role == null)
            {
                role = ResourcesManager.Instance.InstantiateGameObject("Role/" + vo.job, Vector3.zero, Vector3.zero, Vector3.one);
            }
            Transform gun = role.transform.Find("gun");
            if (gun != null)
            {
                gun.parent = null;
                UnityEngine.Object.Destroy(gun.gameObject);
            }
            gun = new GameObject("gun").transform;
            gun.parent = role.transform;
            WeaponUtils.GetWeaponByVO(vo.weapon, gun);
            return role;
        }

        public static void ChangeRole(EquipVO vo, GameObject role)
        {
            throw new NotImplementedException("equipment and HUD");
        }
    }
}
