/*
 * Answers client commands from local tables. HandleCommand first makes sure login setup has run
 * for the current data folder, then picks a model class by command number and runs it. The JSON it
 * returns is mapped onto a reply object found by reflection under the name SCMD plus the command
 * number. MakeReply copies matching fields and turns some known keys into extra reply data or
 * scene notifications. The remaining helpers answer gift, drop and trial-weapon queries from the
 * same local data.
 */
using System.Collections.Generic;
using System.Reflection;
using LitJson;
using UnityEngine;
using BrateLix.Net.Command;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.Task;
using BrateLix.Scene.VO.BackPack;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.VO.drop;

namespace BrateLix.Local
{
    public class LocalManager
    {
        private static readonly LocalManager _instance = new LocalManager();

        /// <summary>
        /// Folder that login setup last ran for; Login does its work again only when
        /// persistentDataPath changes.
        /// </summary>
        private string _loginFolder;

        public static LocalManager Instance
        {
            get
            {
                return LocalManager._instance;
            }
        }

        public BaseCommand HandleCommand(int cmd, BaseCommand data)
        {
            Login();
            BaseModle model;
            switch (cmd)
            {
                case 12005: case 15305: case 20004: case 30003: case 30004: case 30005:
                case 30006: case 30007: case 30008: case 30009: case 30010:
                    model = new FlightModel();
                    break;
                case 15607: case 15608: case 15609:
                    model = new TaskModel();
                    break;
                case 15030: case 15301:
                    model = new GoodsModel();
                    break;
                case 15062:
                    model = new EquipModel();
                    break;
                // Every command not listed above goes to PlayerModel.
                default:
                    model = new PlayerModel();
                    break;
            }
            // The model returns JSON text, which is parsed again here before mapping.
            return MakeReply(cmd, JsonMapper.ToObject(model.HandleCMD(cmd, data)));
        }

        public void Login()
        {
            if (_loginFolder == Application.persistentDataPath)
            {
                return;
            }
            _loginFolder = Application.persistentDataPath;
            FlightModel flight = new FlightModel();
            // A new save gets its map and task tables seeded. CountLoginDay runs every time Login
            // gets past the folder check.
            if (flight.M("player_map").IsNull)
            {
                flight.InitPlayerMap();
            }
            TaskModel task = new TaskModel();
            if (task.M("player_task").IsNull)
            {
                task.InitTask();
            }
            task.CountLoginDay();
        }

        private BaseCommand MakeReply(int cmd, JsonData json)
        {
            // For example, cmd 15062 looks for BrateLix.Net.Command.SCMD15062 in BaseCommand's
            // assembly; if that type is not found, a plain BaseCommand is used. The type needs a
            // public parameterless constructor.
            System.Type type = typeof(BaseCommand).Assembly.GetType("BrateLix.Net.Command.SCMD" + cmd) ?? typeof(BaseCommand);
            BaseCommand reply = (BaseCommand)System.Activator.CreateInstance(type);
            foreach (string key in json.Keys)
            {
                // Field names match JSON keys case-insensitively. Only int, string and List<int>
                // fields are filled, and other keys are skipped. int.Parse throws on text such as
                // "3.5". List values are added to the list already on the reply, so the reply type
                // must create that list.
                FieldInfo field = type.GetField(key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (field != null && field.FieldType == typeof(int))
                {
                    field.SetValue(reply, int.Parse(json[key].ToString()));
                }
                else if (field != null && field.FieldType == typeof(string))
                {
                    field.SetValue(reply, json[key].ToString());
                }
                else if (field != null && field.FieldType == typeof(List<int>) && json[key].IsArray)
                {
                    List<int> list = (List<int>)field.GetValue(reply);
                    for (int i = 0; i < json[key].Count; i++)
                    {
                        list.Add(int.Parse(json[key][i].ToString()));
                    }
                }
            }
            if (json.ContainsKey("gotGoods"))
            {
                JsonData goods = json["gotGoods"];
                for (int i = 0; i < goods.Count; i++)
                {
                    // Counts are summed per goods_id, so two entries for goods 7 with num 2 and 3
                    // give gotGoodsDic[7] = 5.
                    int id = int.Parse(goods[i]["goods_id"].ToString());
                    int num;
                    reply.gotGoodsDic.TryGetValue(id, out num);
                    reply.gotGoodsDic[id] = num + int.Parse(goods[i]["num"].ToString());
                }
            }
            if (json.ContainsKey("player"))
            {
                BrateLix.Scene.Characters.RoleManager.Instance.ResetPlayerData();
            }
            if (json.ContainsKey("new_level"))
            {
                // old_level must be present whenever new_level is; the scene is told only when the
                // level rose.
                int oldLevel = int.Parse(json["old_level"].ToString());
                int newLevel = int.Parse(json["new_level"].ToString());
                if (newLevel > oldLevel)
                {
                    BrateLix.Scene.SceneManager.Instance.CurrentSence.OnPlayerLevelUp(oldLevel, newLevel);
                }
            }
            // Drop entries are read only for SCMD12005 replies.
            if (json.ContainsKey("odrop") && reply is SCMD12005)
            {
                JsonData odrop = json["odrop"];
                for (int i = 0; i < odrop.Count; i++)
                {
                    TDropVO vo = new TDropVO();
                    vo.code = odrop[i]["code"].ToString();
                    vo.drop_id = int.Parse(odrop[i]["drop_id"].ToString());
                    vo.itemStr = odrop[i]["items"].ToString();
                    ((SCMD12005)reply).odrop.Add(vo);
                }
            }
            if (json.ContainsKey("huodong"))
            {
                JsonData huodong = json["huodong"];
                for (int i = 0; i < huodong.Count; i++)
                {
                    TaskVO vo = new TaskVO();
                    vo.task_id = int.Parse(huodong[i]["task_id"].ToString());
                    vo.state = (TaskState)int.Parse(huodong[i]["state"].ToString());
                    reply.huoDongList.Add(vo);
                }
            }
            return reply;
        }

        public int MakeLocalDrop(int dropId, List<int> itemList)
        {
            return new FlightModel().MakeLocalDrop(dropId, itemList);
        }

        public bool GetLiBao(int id)
        {
            JsonData cond = new JsonData();
            cond["id"] = id;
            // True when player_libao already holds a row with this id.
            return new BaseModle().M("player_libao").where(cond).find() != null;
        }

        public void SaveGetLiBao(int id)
        {
            // Records each id only once, so repeated calls leave a single row.
            if (GetLiBao(id))
            {
                return;
            }
            BaseModle model = new BaseModle();
            JsonData row = new JsonData();
            row["id"] = id;
            model.M("player_libao").Add(row);
            model.M("player_libao").Save();
        }

        public SCMD30012 MakeTryWeapon(int goodsId)
        {
            SCMD30012 weapon = new SCMD30012();
            // For subtypes 0 to 5, takes the first type 3 goods of each subtype in the
            // dictionary's order. Subtypes with no match are skipped, so partList holds at most
            // six ids.
            for (int subtype = 0; subtype <= 5; subtype++)
            {
                foreach (GoodsBasic basic in GoodsListManage.Instance.GoodsBasicDic.Values)
                {
                    if (basic.type == 3 && basic.subtype == subtype)
                    {
                        weapon.partList.Add(basic.id);
                        break;
                    }
                }
            }
            foreach (DropVO drop in DropManager.Instance.DropDic.Values)
            {
                // Only the first drop holding a matching item with skills fills skillIdList, from
                // its comma-separated ids; later matches are ignored because the list is no longer
                // empty.
                ItemVO item = drop.items.Find(i => i.goods_id == goodsId && !string.IsNullOrEmpty(i.skill));
                if (item != null && weapon.skillIdList.Count == 0)
                {
                    foreach (string skill in item.skill.Split(','))
                    {
                        weapon.skillIdList.Add(int.Parse(skill));
                    }
                }
            }
            return weapon;
        }
    }
}
