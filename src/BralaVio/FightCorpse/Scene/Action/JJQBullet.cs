/*
 * Drives a projectile that flies straight for range units and damages each character it passes
 * through instead of stopping at the first one. Hits come from trigger contact and skip its owner,
 * other bullets and objects tagged Tags.DEATH.
 */
using BralaVio.FightCorpse.Scene.Flight;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Fight;
using UnityEngine;
using BrateLix.Scene.VO.Fight;
using BralaVio.FightCorpse.Audio;
using BralaVio.FightCorpse.Common;

namespace BralaVio.FightCorpse.Scene.Action
{
    /// <summary>
    /// 击飞圈子弹（团）
    /// </summary>
    public class JJQBullet : BaseActItem
    {
        protected Character character;
        bool isTouch = false;
        Vector3 startPos;

        protected override void OnStart()
        {
            
            startPos = this.transform.position;
            //不能把 rigidbody弄掉，否则会跟一组碰撞器分离出组件，导致碰撞器重复碰撞
            if (this.GetComponent<Rigidbody>() == null)
            {
                this.gameObject.AddComponent<Rigidbody>();
            }
            this.GetComponent<Rigidbody>().useGravity = false;
            this.GetComponent<Rigidbody>().isKinematic = true;
            base.OnStart();
        }


        void FixedUpdate()
        {
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
            if (Vector3.Distance(startPos, this.transform.position) >= range)
            {
                Dispose();
            }
        }

        /// <summary>
        /// The first enter event sets isTouch for good, after which exit events deal no damage;
        /// before that, a collider leaving the trigger is hit on exit.
        /// </summary>
        protected virtual void OnTriggerEnter(Collider other)
        {
            isTouch = true;
            OnTrigger(other);
        }

        protected virtual void OnTriggerExit(Collider other)
        {
            if (isTouch == true) return;
            OnTrigger(other);
        }

        protected virtual void OnTrigger(Collider other)
        {
            // The projectile does not dispose on a hit and has no one-hit guard, so a character is
            // damaged on each qualifying trigger event, once per collider.
            if (other.tag != ownerTag && other.tag != Tags.BULLET && other.tag != Tags.DEATH)
            {
                character = GetTargetCharacter(other.gameObject);
                if (character != null)
                {
                    HitedVo hitValue = FightCalculate.GetFlightResult(attacker, character.DataVo, _skillVO);
                    character.OnBeHiter(_skillVO, hitValue);
                    
                }
            }
        }
    }
}
