/*
 * Fires pooled JTLzd bullets in this object's facing direction at an even rate for time seconds,
 * handing each the attacker, skill and range. DelegateWeapon's RunFindTarget is called at
 * intervals of a tenth of that time.
 */
using BralaVio.FightCorpse.Scene.Skill;
using UnityEngine;
using BrateLix.Scene.VO.Skill;
using BrateLix.Scene.VO;
using BrateLix.Scene.Skill.Buff;
using BrateLix.Scene.Characters;
using BralaVio.FightCorpse.HUD.DelegateClass;

namespace BralaVio.FightCorpse.Scene.Action
{
    public class JTL : BaseActItem
    {
        GameObject callObj;
        BaseActItem actItem;

        private float total = 0;
        private float findTime;
        private float repeat = 0.1f;

        protected override void OnStart()
        {

            // With time 2 and number 4, a shot fires every 0.5 s and the target search runs every
            // 0.2 s.
            repeat = time / number;
            findTime = time * 0.1f;

            base.OnStart();

            InvokeRepeating("Shut", 0, repeat);

            InvokeRepeating("FindTarget", findTime, findTime);
        }

        protected override void Dispose()
        {
            CancelInvoke("Shut");
            CancelInvoke("FindTarget");
            base.Dispose();
        }

        private void Shut()
        {
            total += repeat;
            // Dispose is deferred, so the call that reaches time still fires a shot: in the
            // example above, calls at 0, 0.5, 1 and 1.5 give four shots.
            if (total >= time)
            {
                Dispose();
            }
            callObj = ItemPool.Instance.Search("JTLzd");
            callObj.transform.position = transform.position;
            callObj.transform.LookAt(transform.forward + transform.position);
            actItem = callObj.GetComponent<BaseActItem>();

            actItem.attacker = attacker;
            actItem.skillVO = _skillVO;
            actItem.range = range;
        }
        private void FindTarget()
        {
            DelegateWeapon.Instance.RunFindTarget();
        }


    }
}
