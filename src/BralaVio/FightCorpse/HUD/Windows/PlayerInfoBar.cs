/*
 * Shows a player's name, an avatar chosen by career, and HP. The name and avatar are set once in
 * OnStart, and the bar and the "hp /maxHp" text refresh on every FixedUpdate.
 */
using BrateLix.Scene.VO.Player;
using UnityEngine;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class PlayerInfoBar : GameBehaviour
    {
        public UISlider HPBar;
        public UILabel labHp;

        public UILabel labName;

        public UISprite tetAvatar;

        public PlayerBaseVo playerVo;
        public override void OnStart()
        {
            base.OnStart();
            if (playerVo != null)
            {
                labName.text = playerVo.name;
                // Career 3 gives sprite "seer_ztx_03".
                tetAvatar.spriteName = "seer_ztx_0" + (playerVo.career);
            }
        }

        public void FixedUpdate()
        {
            if (playerVo != null)
            {
                // Casting hp to float keeps the fraction: 30 and 120 give 0.25.
                HPBar.value = (float)playerVo.hp / playerVo.maxHp;
                labHp.text = playerVo.hp + " /" + playerVo.maxHp;
            }

        }
    }

}
