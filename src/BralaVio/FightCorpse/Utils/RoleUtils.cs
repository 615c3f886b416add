/*
 * Builds and re-dresses role models. CreateRole loads a Role/<job> model when none is given,
 * replaces its "gun" child with a fresh empty one and puts the role's weapon in it. ChangeRole
 * swaps the weapon under "gun" for goods of type 1 and retextures every skinned mesh for other
 * goods.
 */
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
                // Unparenting first takes the old gun out of the hierarchy at once, because
                // Destroy only acts at frame end, so later Find calls cannot return it.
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
            // The basic goods data is loaded on demand.
            if (vo.basic == null)
            {
                vo.loadBasic();
            }
            if (vo.basic.type == 1)
            {
                Transform gun = role.transform.Find("gun");
                while (gun.childCount > 0)
                {
                    // Each child is unparented before Destroy so that childCount drops right away
                    // and the loop ends.
                    Transform old = gun.GetChild(0);
                    old.parent = null;
                    UnityEngine.Object.Destroy(old.gameObject);
                }
                // The weapon model is chosen by basicId, replacing any earlier modelId.
                vo.modelId = vo.basicId.ToString();
                WeaponUtils.GetWeaponByVO(vo, gun);
            }
            else
            {
                foreach (SkinnedMeshRenderer skin in role.GetComponentsInChildren<SkinnedMeshRenderer>())
                {
                    // The texture path pairs basic id and sex, so basicId 2001 with sex 1 loads
                    // Role/2001_1.
                    skin.material.mainTexture = ResourcesManager.Instance.LoadTexture("Role/" + vo.basicId + "_" + vo.sex);
                }
            }
        }
    }
}
