/*
 * Flies a projectile to a ground point range units ahead of where it started, pitching it upward
 * while far away and levelling off as it closes in, then explodes there. On arrival it shows the
 * effect and sound, shakes the camera, damages characters within the skill's attack radius and
 * destroys itself.
 */
using System.Collections;
using BralaVio.FightCorpse.Audio;
using BralaVio.FightCorpse.Common;
using BrateLix.Scene.Characters;
using BrateLix.Scene.VO.Fight;
using UnityEngine;
using BralaVio.FightCorpse.Scene.Flight;

namespace BralaVio.FightCorpse.Scene.Action
{
    public class Explosion : BaseActItem
    {
        /// <summary>
        /// 定向爆炸
        /// </summary>
        bool move=false;

        protected override void OnStart()
        {
            base.OnStart();
            move = true;
            // The target keeps the start's horizontal direction but sits at height 0.
            targetPos = this.transform.position + this.transform.forward * range;
            targetPos.y = 0;
            StartCoroutine(Shoot());
        }

        IEnumerator Shoot()
        {
            while (move)
            {
                this.transform.LookAt(targetPos);
                // Pitch follows the remaining distance: with range 10 and 5 units left, the angle
                // is 22.5 and the nose tilts 22.5 degrees up; at range or farther the angle is 45,
                // clamped to 42.
                float angle = Mathf.Min(1, Vector3.Distance(this.transform.position, targetPos) / range) * 45;
                this.transform.rotation = this.transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42, 42), 0f, 0f);
                float currentDist = Vector3.Distance(transform.position, targetPos);
                // Within half a unit it stops and detonates; the loop ends after this frame's
                // step.
                if (currentDist < 0.5f)
                {
                    move = false;
                    CheckHiter();
                }
                // The step is capped at the remaining distance, so the projectile never passes the
                // target in one frame.
                this.transform.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime, currentDist));
                yield return null;
            }
        }

        private void CheckHiter()
        {
			GameObject obj;
			// Sound plays only together with an effect, because it is attached to the effect
			// object.
			if (effectName != "0" ) {
				obj = EffectManager.Instance.ShowEffect (transform.position, effectName);
				if (soundId != 0) {
					AudioManager.Instance.PlaySound (SoundsManager.Instance.GetAudioVoById (soundId), obj);
				}
			}

			//摄像机抖动
			Shake();
            // The blast radius comes from the skill's attarea, not from range, so _skillVO must be
            // set before the projectile arrives.
            float distance = _skillVO.attarea;

            //检测被击中目标
            Collider[] hitcols = Physics.OverlapSphere(this.transform.position, distance, layerMask.value);

            Character target = null;
            isPlayer = false;
            // Only the first Player collider in the blast is hit, so a player with several
            // colliders takes damage once. Colliders without a Character are skipped.
            foreach (Collider col in hitcols)
            {
                target = GetTargetCharacter(col.gameObject);
                if (target == null)
                {
                    continue;
                }
                if (target.CharacterType == CharacterType.PLAYER)
                {
                    if (isPlayer)
                    {
                        continue;
                    }
                    isPlayer = true;
                }
                if (islook == 1)
                {
                    target.LookTo(transform.position);
                }
                HitedVo hitValue = FightCalculate.GetFlightResult(attacker, target.DataVo, _skillVO);
                target.OnBeHiter(_skillVO, hitValue);

            }
            Dispose();//销毁自己
        }
    }
}
