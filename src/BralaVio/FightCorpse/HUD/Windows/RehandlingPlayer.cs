/*
 * Shows a character model inside the UI. ShowPlayer destroys any previous model, takes the given
 * RoleVO or basic role 1, and copies its body and weapon ids into playerBaseVo. It then reloads
 * their basic data, creates the model, switches its shaders to the UI shader and parents it under
 * this transform at scale 380, turned 180 degrees. ChangeEquip builds the default model if none
 * exists, then applies the equipment. OnDragMove turns the model with horizontal drags, and
 * SetPlayerTop moves it in depth.
 */
using UnityEngine;
using BrateLix.Resources;
using BrateLix.Scene;
using BrateLix.Scene.VO.Player;
using BralaVio.FightCorpse.VO.Role;
using BralaVio.FightCorpse.Configs;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class RehandlingPlayer : GameBehaviour
    {
        private GameObject player;
        private Transform playerTrans;
        public PlayerBaseVo playerBaseVo;

        public void ShowPlayer()
        {
            ShowPlayer(null);
        }
        public void ShowPlayer(RoleVO vo)
        {
            if (player != null)
            {
                Destroy(player);
            }
            if (playerBaseVo == null)
            {
                playerBaseVo = new PlayerBaseVo();
            }

            if (vo == null)
            {
                vo = RoleBasicConfig.Instance.GetBasicRoleById(1);
            }
            // Body and weapon ids go through playerBaseVo, and the weapon's gunBodyId is set to
            // the same id before each part reloads its basic data.
            playerBaseVo.Cloth = vo.bodyUp.basicId;
            playerBaseVo.gunBodyId = vo.weapon.basicId;
            vo.bodyUp.basicId = playerBaseVo.Cloth;
            vo.bodyUp.loadBasic();
            vo.weapon.basicId = playerBaseVo.gunBodyId;
            vo.weapon.gunBodyId = playerBaseVo.gunBodyId;
            vo.weapon.loadBasic();
            player = RoleUtils.CreateRole(vo, null);
            SkinnedMeshRenderer[] skinnedRenders = player.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer skin in skinnedRenders)
            {
                // Reading .material gives each renderer its own material instance, so the shader
                // change does not touch the shared asset.
                skin.material.shader = RoleUtils.mUIShader;
            }
            player.transform.localPosition = Vector3.zero;
            player.transform.localRotation = Quaternion.Euler(Vector3.zero);
            player.tag = Tags.PLAYER;
            playerTrans = player.transform;
            playerTrans.parent = transform;
            //画面截图放到特殊层
            NGUITools.SetChildLayer(player.transform, LayerType.LayerGUI);

            playerTrans.localPosition = new Vector3(0, -210, -100);
            // The model is scaled by 380 to be visible at UI scale and rotated 180 degrees about
            // Y.
            playerTrans.localScale = Vector3.one * 380;
            playerTrans.Rotate(0, 180, 0);
        }

        /// <summary>
        /// Requires a model from ShowPlayer, since playerTrans is set there.
        /// </summary>
        public void SetPlayerTop(float z)
        {
            Vector3 pos = playerTrans.localPosition;
            pos.z = z;
            playerTrans.localPosition = pos;
        }

        private void SetAnimatorController(int subtype)
        {
            string path = SceneManager.Instance.WeaponManager.GetAnimationControll(subtype, playerBaseVo.sex);
            Animator ami = playerTrans.GetComponent<Animator>();
            // Without an Animator the controller is left unchanged.
            if (ami != null)
                ami.runtimeAnimatorController = ResourcesManager.Instance.InstantiateAnimatorController(path);
        }

        public void WearFashion(int id)
        {
        }
        public void ChangeEquip(EquipVO vo)
        {
            if (player == null)
            {
                ShowPlayer();
            }
            // The equipment takes the displayed character's sex before ChangeRole applies it.
            vo.sex = playerBaseVo.sex;
            RoleUtils.ChangeRole(vo, player);
            //画面截图放到特殊层
            NGUITools.SetChildLayer(player.transform, LayerType.LayerGUI);
        }
        public void OnDragMove(Vector2 delta)
        {
            // Turns the model by half a degree per unit of horizontal drag, opposite to its
            // direction; a 20-unit drag to the right turns it -10 degrees about Y, added to the
            // current rotation.
            playerTrans.localRotation = Quaternion.Euler(0, -(0.5f) * delta.x, 0) * playerTrans.localRotation;
        }
    }
}
