/*
 * Moves a projectile straight ahead at the skill's fly speed and removes it once it has covered
 * range units. If it first touches anything other than its owner, the player or another bullet, it
 * bursts at that point. The burst shows an effect at ground level, shakes the camera and damages
 * characters within the skill's attack radius.
 */
using BralaVio.FightCorpse.Audio;
using BralaVio.FightCorpse.Common;
using BrateLix.Scene.Characters;
using BrateLix.Scene.VO.Fight;
using UnityEngine;
using BralaVio.FightCorpse.Scene.Flight;

namespace BralaVio.FightCorpse.Scene.Action
{
    public class HJT : BaseActItem
    {
        Character character;
        Vector3 startPos;
        GameObject HJTbz;

        protected override void OnStart()
        {

            startPos = this.transform.position;
            //不能把 rigidbody弄掉，否则会跟一组碰撞器分离出组件，导致碰撞器重复碰撞
            if (this.GetComponent<Rigidbody>() == null)
            {
                this.gameObject.AddComponent<Rigidbody>();
            }
            // Kinematic and gravity-free, so the body follows only the Translate calls in
            // FixedUpdate while still taking part in trigger events.
            this.GetComponent<Rigidbody>().useGravity = false;
            this.GetComponent<Rigidbody>().isKinematic = true;
            base.OnStart();
        }


        void FixedUpdate()
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so each step covers speed
            // times that step.
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
            // Distance is measured in a straight line from the start point; reaching range removes
            // the projectile without any burst.
            if (Vector3.Distance(startPos, this.transform.position) >= range)
            {
                Dispose();
            }
        }

        void OnTriggerEnter(Collider other)
        {
            // Bursts once, on anything but its owner, the player or another bullet.
            if (!isEnter && other.tag != ownerTag && other.tag != Tags.PLAYER && other.tag != Tags.BULLET)
            {
                // Dispose only queues destruction, so the effect and splash below still run this
                // frame; isEnter keeps a second collider of the same step from bursting it again.
                Dispose();
                isEnter = true;
                Vector3 effPos = transform.position;
                // The burst effect sits on the ground under the impact point and faces the flight
                // direction.
                effPos.y = 0;
                if (effectName != "0")
                {
                    HJTbz = EffectManager.Instance.ShowEffect(effPos, effectName, transform.forward);
                    if (soundId != 0)
                    {
                        AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(soundId), HJTbz);
                    }
                }
                Hit();
            }
        }

        private void Hit()
        {

            //摄像机抖动
            Shake();

            //检测被击中目标
            Collider[] hitcols = Physics.OverlapSphere(transform.position, _skillVO.attarea, (int)layerMask);

            // A player collider cannot trigger the burst, but one inside the splash still takes
            // damage if layerMask includes it. As in Explosion, only the first player collider
            // found is damaged.
            isPlayer = false;
            foreach (Collider col in hitcols)
            {

                character = GetTargetCharacter(col.gameObject);
                if (character != null)
                {
                    if (character.CharacterType == CharacterType.PLAYER)
                    {
                        if (isPlayer)
                        {
                            continue;
                        }
                        isPlayer = true;
                    }
                    if (islook == 1)
                    {
                        character.LookTo(transform.position);
                    }
                    HitedVo hitValue = FightCalculate.GetFlightResult(attacker, character.DataVo, _skillVO);
                    character.OnBeHiter(_skillVO, hitValue);
                }
            }
        }
    }
}
