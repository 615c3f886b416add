/*
 * Base for spawned skill projectiles. The spawner fills the public fields and assigns skillVO,
 * Unity's Start then calls the subclass's OnStart, and subclasses move, detect hits and call
 * Dispose. Assigning skillVO copies fly speed, cooldown and count from the skill. Shared helpers
 * find a Character on a hit object and shake the camera using the shake fields.
 */
using BralaVio.FightCorpse.Scene.Skill;
using UnityEngine;
using BrateLix.Scene.Characters;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.Skill;
using BrateLix.Scene.VO.Fight;
using BralaVio.FightCorpse.Common;
using BrateLix.Scene.Skill.Buff;
using BralaVio.FightCorpse.Scene.Flight;
using BralaVio.FightCorpse.Audio;
using BralaVio.FightCorpse.Scene.Weapon;
using BrateLix.Scene.VO.map;
using BrateLix.Scene.Map;
using BrateLix.Scene.CameraControll;



namespace BralaVio.FightCorpse.Scene.Action
{
    /// <summary>
    /// 子弹发射基础类
    /// </summary>
    public class BaseActItem : MonoBehaviour
    {
        //攻击期间需要传入的参数
        [HideInInspector]
        public string enmenyTag = Tags.MONSTER;
        [HideInInspector]
        public string ownerTag = Tags.PLAYER;
        public LiveThingVo attacker = null;
        [HideInInspector]
        public string effectName = "0";
        //初始化参数
        [HideInInspector]
        public float range = 0;//攻击距离
        [HideInInspector]
        public float time = 0;//持续控制时间(击飞时间，火焰墙等持续时间。。。）
        [HideInInspector]
        public LayerMask layerMask;//受击检测层
        [HideInInspector]
        public int soundId = 0;//播放声音
        [HideInInspector]
        public int islook = 0;//粒子子弹脚本参数==受击者是否看向子弹发射点 0不看，1看
        [HideInInspector]
        public int shakemod = 0;//摄像机抖动模式 0不需抖动，1振幅递减，2振幅不变
        [HideInInspector]
        public int shakecount = 0;//摄像机抖动次数
        [HideInInspector]
        public float shaketime = 0;//摄像机抖动时间
        [HideInInspector]
        public float amplitude = 0;//摄像机抖动初始振幅

        //攻击后释放需保留变量
        protected Vector3 targetPos;
        protected SkillVo _skillVO;
        /// <summary>
        /// Stays 45 until skillVO is assigned, which overwrites it with the skill's fly speed.
        /// </summary>
        protected float speed = 45f;
        protected int number =0;
        protected int setCd =0;
        protected bool isPlayer = false;
        protected bool isEnter = false;
        public SkillVo skillVO
        {
            set
            {
                // Assigning null throws NullReferenceException, because the setter reads fields of
                // value.
                _skillVO = value;
                speed = value.flyspeed;
                setCd = value.setCd;
                number = value.number;
            }
        }
        protected virtual void OnStart()
        {

        }

        protected virtual void Dispose()
        {
            // Destroy takes effect at the end of the frame, so code after a Dispose call in the
            // same frame still runs on this object.
            Destroy(gameObject);
            isEnter = false;
        }

        /// <summary>
        /// 获取物体上的人形对象
        /// </summary>
        /// <param name="go"></param>
        /// <returns></returns>
        protected Character GetTargetCharacter(GameObject go)
        {
            // Returns null when the object has no Character component; callers skip such
            // colliders.
            return go.GetComponent<Character>();
        }

        /// <summary>
        /// 摄像机抖动
        /// </summary>
        protected void Shake()
        {
            // Mode 0 means no shake; with no skill assigned, 0 is passed as the skill id.
            if (shakemod != 0)
            {
                CameraShakeManager.Instance.Play(shakecount, shakemod, amplitude, shaketime, _skillVO == null ? 0 : _skillVO.skill_id);
            }
        }

        void Start()
        {
            OnStart();
        }

        public void Stop()
        {
            Dispose();
        }
    }
}
