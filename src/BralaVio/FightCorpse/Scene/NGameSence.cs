/*
 * Runs a fight map: on load it builds a follow camera, the player, the joystick and the control
 * panel, wires the four skill buttons, then spawns monsters area by area. Each monster's death
 * removes it and records its drop from SceneManager's dropList by monster id. When an area is
 * cleared the next one spawns; after the last area the AI stops and SubmitFuben reports the
 * result. InitInfo resets the shared counters _areaIndex and _monsterCount, and ShowArea advances
 * them, so monster ids keep running across areas and index the drop list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene;
using BrateLix.Scene.CameraControll;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Map;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.map;
using BralaVio.FightCorpse.Configs;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.Scene.Characters.Player;
using BralaVio.FightCorpse.Scene.State;
using BralaVio.FightCorpse.VO.Role;

namespace BralaVio.FightCorpse.Scene
{
    public class NGameSence : GameScene
    {
        protected PlayerCharacter _player;
        protected GameObject mJoystick;
        protected GameObject mControlPanelWindow;
        protected MapVO _curMapVO;
        /// <summary>
        /// Live monsters keyed by id; when it is empty, the current area is cleared.
        /// </summary>
        protected Dictionary<int, Character> _monsterDic = new Dictionary<int, Character>();

        /// <summary>
        /// Paired by position with skillIds: skillButtons[i] casts skillIds[i], so btnSkill2 casts
        /// 15003.
        /// </summary>
        private static readonly string[] skillButtons = { "btnAttack", "btnSkill1", "btnSkill2", "btnSkill3" };
        private static readonly int[] skillIds = { 15001, 15002, 15003, 15004 };
        /// <summary>
        /// Points at the next area to show, not the current one, because ShowArea increments it
        /// after reading.
        /// </summary>
        protected int _areaIndex;
        /// <summary>
        /// The next monster id; only InitInfo resets it, so it is not reset between areas.
        /// </summary>
        private int _monsterCount;
        protected int _killCount;
        /// <summary>
        /// Non-zero drop values of killed monsters, joined with '|' for the server.
        /// </summary>
        protected List<int> _pickDrops = new List<int>();

        public override void OnSceneLoaded()
        {
            base.OnSceneLoaded();
            SceneManager.Instance.isDeath = false;
            _curMapVO = MapManager.Instance.GeMapVOById(SceneManager.Instance.CurCityId, SceneManager.Instance.CurMapId);
            _sceneType = _curMapVO.type;
            GameObject cameraGo = new GameObject("FightCamera");
            cameraGo.tag = "MainCamera";
            cameraGo.AddComponent<Camera>();
            RoleManager.Instance.ResetPlayerData();
            AddMainPlayer();
            // The follow target needs _player, so this has to come after AddMainPlayer.
            cameraGo.AddComponent<CameraFollow>().target = _player.transform;
            mJoystick = ShowWindow("JoystickWindow");
            mControlPanelWindow = ShowWindow("ControlPanelWindow");
            mControlPanelWindow.GetComponentInChildren<PlayerInfoBar>().playerVo = RoleManager.Instance.roleBaseInfo;
            foreach (string name in skillButtons)
            {
                // OnClickSkill maps the clicked object's name back through skillButtons, so these
                // names must match the control panel's children.
                UIEventListener.Get(mControlPanelWindow.transform.Find(name).gameObject).onClick = OnClickSkill;
            }
            // AI is unpaused before InitInfo spawns the first monsters.
            BaseAIController.isStop = false;
            InitInfo();
        }

        private void OnClickSkill(GameObject button)
        {
            // Every skill is cast at level 1.
            _player.UserSkill(skillIds[Array.IndexOf(skillButtons, button.name)], 1);
        }

        public virtual void InitInfo()
        {
            // Resetting both counters restarts the map from its first area, with monster ids
            // starting again at 0.
            _areaIndex = 0;
            _monsterCount = 0;
            ShowArea();
        }

        // Brings the monsters of the next area of the map.
        private void ShowArea()
        {
            // Reads the area at _areaIndex, then advances the index, so OnRemoveMonster's bound
            // check asks whether a further area exists.
            AreaVO area = _curMapVO.areas[_areaIndex++];
            for (int i = 0; i < area.monsterList.Count; i++)
            {
                AreaMonsterVO areaMonster = area.monsterList[i];
                MonsterVo vo = new MonsterVo();
                // Ids continue across areas: if area 0 had 3 monsters, area 1's monsters start at
                // id 3.
                vo.id = _monsterCount++;
                vo.type = areaMonster.type;
                vo.hp = areaMonster.hp;
                vo.attack = areaMonster.attack;
                vo.skillId = areaMonster.skillId;
                OnAddMonster(vo);
            }
        }

        protected virtual void SubmitFuben()
        {
            // Remaining hp in whole thirds, rounded down: 100 of 100 gives 3, 50 of 100 gives
            // 150/100 = 1, and 30 of 100 gives 0.
            int hp = _player.DataVo.hp * 3 / _player.DataVo.maxHp;
            CCMD15305 cmd = new CCMD15305();
            cmd.cityId = SceneManager.Instance.CurCityId;
            cmd.mapId = SceneManager.Instance.CurMapId;
            // One more than the thirds, clamped to 1..3: the cases above give 3, 2 and 1 stars, so
            // 3 stars needs at least two thirds of max hp.
            cmd.star = Mathf.Clamp(hp + 1, 1, 3);
            // 100 points per kill plus remaining hp; for example, 8 kills with 40 hp gives 840.
            cmd.score = _killCount * 100 + _player.DataVo.hp;
            cmd.level = SceneManager.Instance.CurFubenLevel;
            cmd.monster_num = _killCount;
            cmd.goods_str = string.Join("|", _pickDrops.ToArray());
            NetManager.Instance.SendData(15305, cmd);
            FuBenEndTimerWin win = ShowWindow("FuBenEndTimerWin").GetComponent<FuBenEndTimerWin>();
            win.score = cmd.score;
            win.star = cmd.star;
            // The packs of the stage (12005's odrop) come first; DOverJinXi's close shows the
            // result, also when its last pack is claimed.
            if (SDK.Reference.GiftManager.Instance.IsDropGiftA() && SceneManager.Instance.overDropList.Count > 0)
            {
                ShowWindow("DOverJinXi").GetComponent<DOverJinXi>().OnCloseEvent = win.ShowFightOverPanel;
            }
            else
            {
                win.ShowFightOverPanel();
            }
        }

        public virtual void OnAddMonster(MonsterVo monsterVo)
        {
            // Monsters spawn 15 units ahead of the player in three lanes chosen by id: id%3 values
            // 0, 1 and 2 give x offsets -4, 0 and 4.
            Vector3 pos = _player.transform.position + new Vector3(monsterVo.id % 3 * 4 - 4, 0, 15);
            GameObject go = BrateLix.Resources.ResourcesManager.Instance.InstantiateGameObject("Prefab/Monster", pos, Vector3.zero, Vector3.one);
            go.tag = Tags.MONSTER;
            go.layer = LayerMask.NameToLayer(Layers.MONSTER);
            Character monster = go.GetComponent<Character>();
            monster.DataVo = new LiveThingVo();
            monster.DataVo.hp = monster.DataVo.maxHp = monsterVo.hp;
            monster.DataVo.attack = monsterVo.attack;
            monster.skillId = monsterVo.skillId;
            monster.target = _player;
            // Held in a local so that the death delegate captures this monster's id value rather
            // than monsterVo.
            int id = monsterVo.id;
            monster.OnDeadEvent = delegate { OnRemoveMonster(id); };
            _monsterDic[id] = monster;
        }

        public virtual void OnRemoveMonster(int id)
        {
            Character monster;
            // Unknown or already removed ids return early, so a repeated death event counts only
            // one kill and one drop.
            if (!_monsterDic.TryGetValue(id, out monster))
            {
                return;
            }
            _monsterDic.Remove(id);
            _killCount++;
            List<int> drops = SceneManager.Instance.dropList;
            // Ids past the end of the drop list, or entries of 0, add no drop.
            if (id < drops.Count && drops[id] != 0)
            {
                _pickDrops.Add(drops[id]);
            }
            UnityEngine.Object.Destroy(monster.gameObject);
            if (_monsterDic.Count == 0)
            {
                // _areaIndex already points past the area just shown, so this checks whether
                // another area remains.
                if (_areaIndex < _curMapVO.areas.Count)
                {
                    ShowArea();
                }
                else
                {
                    // Monster AI is paused before the result is submitted.
                    StopAllAI(true);
                    SubmitFuben();
                }
            }
        }

        public override void StopAllAI(bool stop)
        {
            BaseAIController.isStop = stop;
        }

        public override void AddMainPlayer()
        {
            // The player object is created and bound to role data only once; later calls only
            // retag it, refill hp to maxHp and restart the AI.
            if (_player == null)
            {
                GameObject go = BrateLix.Resources.ResourcesManager.Instance.InstantiateGameObject("Prefab/Player", Vector3.zero, Vector3.zero, Vector3.one);
                go.layer = LayerMask.NameToLayer(Layers.PLAYER);
                _player = go.GetComponent<PlayerCharacter>();
                _player.OnDeadEvent = OnPlayerDeath;
                RoleVO role = RoleBasicConfig.Instance.GetBasicRoleById(RoleManager.Instance.roleBaseInfo.career);
                _player.DataVo = RoleManager.Instance.roleBaseInfo;
                // The hp cap and attack come from the career's RoleVO; a RoleVO with hp 500 makes
                // maxHp 500, and the refill below sets hp to 500.
                _player.DataVo.maxHp = role.hp;
                _player.DataVo.attack = role.attack;
                Player = _player;
            }
            _player.gameObject.tag = Tags.PLAYER;
            _player.DataVo.hp = _player.DataVo.maxHp;
            StopAllAI(false);
        }

        /// <summary>
        /// Pauses every monster through the shared static AI flag and opens ReLifePanel.
        /// </summary>
        private void OnPlayerDeath()
        {
            StopAllAI(true);
            ShowWindow("ReLifePanel");
        }
    }
}
