/*
 * The player's character: Start registers FindTarget as DelegateWeapon's target finder, and each
 * skill first turns the player toward the nearest monster collider within 50 units. Skills are
 * ignored while the input lock is InputType.ALL or hp is zero or below; LockPlayerInput sets that
 * lock.
 */
using UnityEngine;
using BrateLix.Scene.Characters;
using BralaVio.FightCorpse.HUD.DelegateClass;

namespace BralaVio.FightCorpse.Scene.Characters.Player
{
    public class PlayerCharacter : Character
    {
        public InputType lockInput;

        public override CharacterType CharacterType
        {
            get { return CharacterType.PLAYER; }
        }

        void Start()
        {
            DelegateWeapon.Instance.OnFindTarget = FindTarget;
        }

        // Turns to the nearest monster.
        public void FindTarget()
        {
            Collider nearest = null;
            foreach (Collider col in Physics.OverlapSphere(transform.position, 50, LayerMask.GetMask(Layers.MONSTER)))
            {
                // Keeps the closest collider seen so far; on equal distances the one found first
                // stays.
                if (nearest == null || Vector3.Distance(transform.position, col.transform.position) < Vector3.Distance(transform.position, nearest.transform.position))
                {
                    nearest = col;
                }
            }
            if (nearest != null)
            {
                LookTo(nearest.transform.position);
            }
        }

        /// <summary>
        /// Because new hides Character.UserSkill, only calls made through a PlayerCharacter
        /// reference get the lock check and the turn.
        /// </summary>
        public new void UserSkill(int skillId, int level)
        {
            if (lockInput == InputType.ALL || DataVo.hp <= 0)
            {
                return;
            }
            FindTarget();
            base.UserSkill(skillId, level);
        }

        public void LockPlayerInput(InputType type)
        {
            lockInput = type;
        }
    }
}
