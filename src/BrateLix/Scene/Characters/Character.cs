/*
 * Base fighter on a Unity object. Each Update turns a living character toward a living target and
 * walks forward until it is within its skill's range, then attacks. Attacks go through UserSkill,
 * which holds a separate cooldown per skill id and spawns a bullet object set up from the skill's
 * data. Damage arrives through OnBeHiter, which lowers hp and fires OnDeadEvent once, when hp
 * reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;
using BrateLix.Scene.Skill;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.Fight;
using BrateLix.Scene.VO.Skill;
using BralaVio.FightCorpse.Scene.Action;
using BralaVio.FightCorpse.Scene.State;

namespace BrateLix.Scene.Characters
{
    public class Character : MonoBehaviour
    {
        public LiveThingVo DataVo;
        public float Height;
        public int skillId;
        public float moveSpeed = 3f;
        public Character target;
        public DelegateEvent OnDeadEvent;
        private Dictionary<int, float> _cdDic = new Dictionary<int, float>();

        public virtual CharacterType CharacterType
        {
            get { return CharacterType.MONSTER; }
        }

        public void LookTo(Vector3 pos)
        {
            // Flattening the height keeps the character upright when the target stands higher or
            // lower.
            pos.y = transform.position.y;
            transform.LookAt(pos);
        }

        // A monster walks to its target and attacks it once in its skill's range.
        void Update()
        {
            // BaseAIController.isStop halts all characters at once; a dead self or a dead target
            // also stops movement and attacks.
            if (BaseAIController.isStop || target == null || DataVo.hp <= 0 || target.DataVo.hp <= 0)
            {
                return;
            }
            LookTo(target.transform.position);
            if (Vector3.Distance(transform.position, target.transform.position) > SkillManager.Instance.GetSkillVOByTypeId(skillId).range)
            {
                transform.position += transform.forward * moveSpeed * Time.deltaTime;
            }
            else
            {
                // DoAttack is called every frame while in range; the cooldown in UserSkill keeps
                // it to one shot per setCd seconds.
                DoAttack();
            }
        }

        public void OnBeHiter(SkillVo skillVo, HitedVo hitedVo)
        {
            // Hits on a dead character are ignored, so the death event fires only once.
            if (DataVo.hp <= 0)
            {
                return;
            }
            // hp is clamped at 0, so hp 30 taking 50 damage becomes 0, which tags the object DEATH
            // and fires OnDeadEvent.
            DataVo.hp = Mathf.Max(0, DataVo.hp - hitedVo.damage);
            if (DataVo.hp == 0)
            {
                gameObject.tag = Tags.DEATH;
                if (OnDeadEvent != null)
                {
                    OnDeadEvent();
                }
            }
        }

        // Fires the skill's bullet prefab "Skill/<action>" from this character, once per cooldown.
        public void UserSkill(int skillId, int level)
        {
            SkillVo skill = SkillManager.Instance.GetSkillVOByTypeId(skillId);
            float readyTime;
            // A skill never used has no entry and fires at once; otherwise it waits until
            // Time.time reaches the stored ready time.
            if (_cdDic.TryGetValue(skillId, out readyTime) && Time.time < readyTime)
            {
                return;
            }
            _cdDic[skillId] = Time.time + skill.setCd;
            // The bullet spawns one unit ahead, since transform.forward is a unit vector, and
            // faces the way the character faces.
            GameObject go = BrateLix.Resources.ResourcesManager.Instance.InstantiateGameObject("Skill/" + skill.action, transform.position + transform.forward, transform.eulerAngles, Vector3.one);
            BaseActItem item = go.GetComponent<BaseActItem>();
            item.attacker = DataVo;
            item.ownerTag = gameObject.tag;
            // A player's shots target monsters and anything else shoots at the player; the layer
            // mask uses a layer named like that tag.
            item.enmenyTag = gameObject.tag == Tags.PLAYER ? Tags.MONSTER : Tags.PLAYER;
            item.layerMask = LayerMask.GetMask(item.enmenyTag);
            item.range = skill.range;
            item.time = skill.time;
            item.effectName = skill.effect;
            item.soundId = skill.sound;
            item.shakemod = skill.shakemod;
            item.shakecount = skill.shakecount;
            item.shaketime = skill.shaketime;
            item.amplitude = skill.amplitude;
            item.skillVO = skill;
        }

        public void DoAttack()
        {
            UserSkill(skillId, 1);
        }
    }
}
