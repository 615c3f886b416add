using System;
using System.Collections.Generic;
using UnityEngine;
using BrateLix.Scene;
using BrateLix.Scene.Characters;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.map;
using BralaVio.FightCorpse.Scene.Characters.Player;

namespace BralaVio.FightCorpse.Scene
{
    public class NGameSence : GameScene
    {
        protected PlayerCharacter _player;
        protected GameObject mJoystick;
        protected GameObject mControlPanelWindow;
        protected MapVO _curMapVO;
        protected Dictionary<int, Character> _monsterDic = new Dictionary<int, Character>();

        public override void OnSceneLoaded()
        {
            throw new NotImplementedException("tutorial and fight");
        }

        public virtual void InitInfo()
        {
            throw new NotImplementedException("tutorial and fight");
        }

        protected virtual void SubmitFuben()
        {
            throw new NotImplementedException("tutorial and fight");
        }

        public virtual void OnAddMonster(MonsterVo monsterVo)
        {
            throw new NotImplementedException("tutorial and fight");
        }

        public virtual void OnRemoveMonster(int id)
        {
            throw new NotImplementedException("tutorial and fight");
        }

        public override void StopAllAI(bool stop)
        {
            throw new NotImplementedException("tutorial and fight");
        }

        public override void AddMainPlayer()
        {
            throw new NotImplementedException("tutorial and fight");
        }
    }
}
