/*
 * Instantiates the weapon model named by an EquipVO's modelId, renames it gunBody and parents it
 * under the given transform.
 */
using UnityEngine;
using BrateLix.Resources;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.Utils
{
    public static class WeaponUtils
    {
        public static void GetWeaponByVO(EquipVO vo, Transform parent)
        {
            GameObject body = ResourcesManager.Instance.InstantiateWeapon(vo.modelId, Vector3.zero);
            body.name = "gunBody";
            body.transform.parent = parent;
        }
    }
}
