using System;
using UnityEngine;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.Fight;
using BrateLix.Scene.VO.Skill;

namespace BrateLix.Scene.Characters
{
    public class Character : MonoBehaviour
    {
        public LiveThingVo DataVo;
        public float Height;

        public virtual CharacterType CharacterType
        {
            get { return CharacterType.MONSTER; }
        }

        public void LookTo(Vector3 pos)
        {
            pos.y = transform.position.y;
            transform.LookAt(pos);
        }

        public void OnBeHiter(SkillVo skillVo, HitedVo hitedVo)
        {
            throw new NotImplementedException("tutorial and fight");
        }

        public void UserSkill(int skillId, int level)
        {
            throw new NotImplementedException("tutorial and fight");
        }

        public void DoAttack()
        {
            throw new NotImplementedException("tutorial and fight");
        }
    }
}
