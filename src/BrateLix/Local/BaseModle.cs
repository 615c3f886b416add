/*
 * Local game logic backed by JSON files. M loads each named table from db_<name>.json under
 * Application.persistentDataPath into a cached MData, and the helpers read, change and Save those
 * tables. Subclasses override HandleCMD, write results into RETURN_DATA and return it through
 * HashtableToString, which first gives every untyped node the Array type. The table cache is
 * static, so all model instances share the same rows; it is cleared when the data path changes.
 * The first time the player table is empty, it is filled with default stats.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using BrateLix.Local.DB;
using BrateLix.Net.Command;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.VO.BackPack;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.VO.Role;

namespace BrateLix.Local
{
    public class BaseModle
    {
        public const int PLAYER_RAND_NUM = 0;
        /// <summary>
        /// These tables are held as one JSON object instead of an array of rows; M sets the Object
        /// type on them before loading.
        /// </summary>
        private static readonly string[] singleTables = { "player", "player_fuben", "player_loginday", "auto_id" };
        /// <summary>
        /// Lookup used by C. The values are strings, so callers pass them through intval; a key
        /// that is not listed makes C throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, string> config = new Dictionary<string, string>
        {
            { "TASK_NEW", "0" }, { "TASK_READ", "1" }, { "TASK_FINISH", "2" }, { "TASK_AWARD", "3" },
            { "GOODS_GOLD", "1" }, { "GOODS_CASH", "2" }, { "GOODS_POWER", "3" }, { "GOODS_LOVE", "4" }, { "GOODS_EXP", "5" },
            { "IN_EQUIP", "1" }, { "IN_BACKPACK", "2" }, { "IN_PART", "3" }, { "BACKPACK_MAX", "100" },
            { "ATCION_ENTER_FUBEN", "1" }, { "ATCION_ENTER_HOME", "2" },
            { "RELIVE_TIMES_BASE_COST", "10" }, { "LIMIT_FUBEN_CITYID", "20" }, { "MAIL_TYPE_SYS", "1" },
            { "LEVEL_UP_EXP", "100" }, { "MAX_LEVEL", "100" }, { "CHALLENGE_TIMES", "5" }
        };
        /// <summary>
        /// Static cache keyed by table name. Every model instance gets the same MData objects, so a
        /// change made through one model is seen by the others without reloading.
        /// </summary>
        private static Dictionary<string, MData> tables = new Dictionary<string, MData>();
        /// <summary>
        /// Folder the cache was filled from; M compares it with the current path to decide whether
        /// to drop the cache.
        /// </summary>
        private static string tablesFolder;

        public JsonData RETURN_DATA = new JsonData();
        public int PLAYER_LEVEL;

        public BaseModle()
        {
            // With the Object type, a reply with no data serializes as {} and handlers can add
            // keys by name.
            RETURN_DATA.SetJsonType(JsonType.Object);
        }

        /// <summary>
        /// Each access goes through M, so this is the cached player object, and writes made through
        /// it are persisted by M("player").Save().
        /// </summary>
        public JsonData PLAYER_INFO
        {
            get { return M("player"); }
        }

        public int PLAYER_ID
        {
            get { return intval(PLAYER_INFO["id"]); }
        }

        public virtual string HandleCMD(int cmd, BaseCommand data)
        {
            // The default handler does no work and returns the reply object as it stands.
            return HashtableToString(RETURN_DATA);
        }

        public static string HashtableToString(JsonData data)
        {
            FillEmpty(data);
            return MData.Json(data);
        }

        /// <summary>
        /// Walks the tree depth-first and gives the Array type to every node that has no type yet
        /// (JsonType.None), so that node is written as an empty array. Scalars and null entries are
        /// left as they are.
        /// </summary>
        private static void FillEmpty(JsonData data)
        {
            if (data == null)
            {
                return;
            }
            if (data.GetJsonType() == JsonType.None)
            {
                data.SetJsonType(JsonType.Array);
            }
            else if (data.IsArray)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    FillEmpty(data[i]);
                }
            }
            else if (data.IsObject)
            {
                foreach (string key in data.Keys)
                {
                    FillEmpty(data[key]);
                }
            }
        }

        public MData M(string table)
        {
            string folder = Application.persistentDataPath;
            // A changed persistentDataPath empties the cache so that tables are read again from
            // the new folder.
            if (folder != tablesFolder)
            {
                tables.Clear();
                tablesFolder = folder;
            }
            MData data;
            if (!tables.TryGetValue(table, out data))
            {
                data = new MData();
                data.name = table;
                // Example: table "goods" maps to <persistentDataPath>/db_goods.json.
                data.path = Path.Combine(folder, "db_" + table + ".json");
                if (Array.IndexOf(singleTables, table) >= 0)
                {
                    data.SetJsonType(JsonType.Object);
                }
                // When the file does not exist, Load leaves the table empty.
                data.Load();
                tables[table] = data;
                // On a first run with no player file, the player object has no keys, so it gets
                // default values and is written to disk at once.
                if (table == "player" && data.IsNull)
                {
                    CreatePlayer(data);
                }
            }
            return data;
        }

        private void CreatePlayer(MData player)
        {
            player["id"] = 1;
            player["career"] = 1;
            player["level"] = 1;
            player["exp"] = 0;
            player["gold"] = 1000;
            player["cash"] = 100;
            player["energy"] = 50;
            player["max_energy"] = 50;
            player["energy_time"] = 0;
            // The energy timer starts at the current Unix time; every other stat starts at a fixed
            // value.
            player["last_energy_time"] = time();
            player["relive_times"] = 0;
            player["vip"] = 0;
            player["love"] = 0;
            player["total_pay"] = 0;
            player.Save();
        }

        public string C(string key)
        {
            return config[key];
        }

        public string L(string key)
        {
            return LanguageManager.Instance.GetValueByKey(key);
        }

        /// <summary>
        /// Parses the value's text as a double and truncates toward zero, so "3.9" gives 3 and
        /// "-2.5" gives -2. Null and non-numeric text give 0.
        /// </summary>
        public int intval(object value)
        {
            if (value == null)
            {
                return 0;
            }
            double d;
            if (double.TryParse(value.ToString(), out d))
            {
                return (int)d;
            }
            return 0;
        }

        public string[] explode(string sep, string s)
        {
            // A null string is treated as empty and yields one empty element, not an empty array.
            // For example, explode("|", "12|3") gives ["12","3"].
            return (s ?? string.Empty).Split(new string[] { sep }, StringSplitOptions.None);
        }

        public string[] explode(string sep, JsonData s)
        {
            return explode(sep, s == null ? null : s.ToString());
        }

        public void array_push<T>(List<T> list, T value)
        {
            list.Add(value);
        }

        public bool in_array(int value, string[] arr)
        {
            // Compares the number's decimal text with each entry, so in_array(5, ["05"]) is false.
            return Array.IndexOf(arr, value.ToString()) >= 0;
        }

        /// <summary>
        /// Null and "" count as empty. A JsonData array or object is empty when it has no items,
        /// and any other JsonData node only when it has no type yet. Every other object, including
        /// the number 0, counts as not empty.
        /// </summary>
        public bool empty(object value)
        {
            if (value == null)
            {
                return true;
            }
            if (value is string)
            {
                return (string)value == string.Empty;
            }
            JsonData json = value as JsonData;
            if (json != null)
            {
                return (!json.IsArray && !json.IsObject) ? json.GetJsonType() == JsonType.None : json.Count == 0;
            }
            return false;
        }

        public long time()
        {
            return time(DateTime.Now);
        }

        public long time(DateTime dt)
        {
            // DateTimeOffset applies the local offset of a local DateTime, so the result is
            // standard Unix seconds.
            return new DateTimeOffset(dt).ToUnixTimeSeconds();
        }

        public long unix_time(string fmt, DateTime dt)
        {
            // Formats dt with fmt and parses the text back, so fmt can drop parts of the date;
            // "{0:yyyy-MM-dd}" gives local midnight of that day.
            return time(DateTime.Parse(string.Format(fmt, dt)));
        }

        public JsonData timediff(int from, int to)
        {
            JsonData ret = new JsonData();
            // min is integer-divided (125 seconds gives 2), and sec holds the whole difference,
            // not the remainder.
            ret["min"] = (to - from) / 60;
            ret["sec"] = to - from;
            return ret;
        }

        /// <summary>
        /// Keeps one counter per table in the auto_id object; a table with no counter gets 1 first.
        /// The counter is saved at once, even if the caller never saves its own table.
        /// </summary>
        public int GetAutoId(string table)
        {
            MData ids = M("auto_id");
            int id = (ids.ContainsKey(table) ? intval(ids[table]) : 0) + 1;
            ids[table] = id;
            ids.Save();
            return id;
        }

        /// <summary>
        /// Weighted pick: r is drawn from [0, total) and the weights are subtracted in order until
        /// r drops below zero. With weights [2,3,5], total is 10; r=4 gives 4-2=2, then 2-3=-1, so
        /// index 1 is returned. If all weights are zero, total is clamped to 1 and r is 0, which
        /// never goes negative, so 0 is returned. An empty list also returns 0.
        /// </summary>
        public int get_rand(List<int> weights)
        {
            int total = 0;
            foreach (int w in weights)
            {
                total += w;
            }
            int r = UnityEngine.Random.Range(0, Math.Max(total, 1));
            for (int i = 0; i < weights.Count; i++)
            {
                r -= weights[i];
                if (r < 0)
                {
                    return i;
                }
            }
            return 0;
        }

        public int get_rand(string[] weights)
        {
            List<int> list = new List<int>();
            foreach (string w in weights)
            {
                list.Add(intval(w));
            }
            return get_rand(list);
        }

        /// <summary>
        /// Each level costs level*LEVEL_UP_EXP experience. At level 2 with 450 exp, 200 is spent to
        /// reach level 3; the next 300 is not covered, so the player ends at level 3 with 250. The
        /// loop stops at MAX_LEVEL and keeps any experience left over. It only writes into the
        /// given object, so the caller must save it.
        /// </summary>
        public void CheckPlayerLevelUp(JsonData player)
        {
            int level = intval(player["level"]);
            int exp = intval(player["exp"]);
            while (level < intval(C("MAX_LEVEL")) && exp >= level * intval(C("LEVEL_UP_EXP")))
            {
                exp -= level * intval(C("LEVEL_UP_EXP"));
                level++;
                // For each level gained, energy is raised to at least max_energy+PLAYER_RAND_NUM;
                // a higher value is kept.
                player["energy"] = Math.Max(intval(player["energy"]), intval(player["max_energy"]) + PLAYER_RAND_NUM);
            }
            player["level"] = level;
            player["exp"] = exp;
            PLAYER_LEVEL = level;
        }

        public bool CheckIsMaterial(int type, int subtype)
        {
            // Only type 5 counts as a material; subtype does not affect the result.
            return type == 5;
        }

        /// <summary>
        /// Counts rows, not num. With 98 backpack rows, count 2 passes and count 3 fails.
        /// </summary>
        public bool CheckPlayerBackPack(int count)
        {
            JsonData cond = new JsonData();
            cond["location"] = C("IN_BACKPACK");
            return M("goods").where(cond).Count + count <= intval(C("BACKPACK_MAX"));
        }

        /// <summary>
        /// goods is "goodsId|star", and star is 0 when it is missing. Materials stack: an existing
        /// row with that goods_id has num added to it, or else one new row holding num is made.
        /// Other goods get num separate rows with num 1 each. Returns the id of the last row
        /// created or changed.
        /// </summary>
        public int give_goods(string goods, string place, int num, int skillId = 0)
        {
            string[] info = explode("|", goods);
            int goodsId = intval(info[0]);
            GoodsBasic basic = GoodsListManage.Instance.getBasicGood(goodsId);
            MData table = M("goods");
            bool material = basic != null && CheckIsMaterial(basic.type, basic.subtype);
            JsonData row = material ? GetPlayerGoodsByGoodsId(goodsId) : null;
            if (row != null)
            {
                row["num"] = intval(row["num"]) + num;
            }
            // The row == null test always forces at least one new row: a non-material with num 0
            // still gets one row, and a material with no existing row gets one. A material that
            // already has a row skips the loop.
            for (int i = 0; row == null || (!material && i < num); i++)
            {
                row = new JsonData();
                row["id"] = GetAutoId("goods");
                row["player_id"] = PLAYER_ID;
                row["goods_id"] = goodsId;
                row["type"] = basic == null ? 0 : basic.type;
                row["subtype"] = basic == null ? 0 : basic.subtype;
                row["quality"] = basic == null ? 0 : basic.quality;
                row["star"] = info.Length > 1 ? intval(info[1]) : 0;
                row["level"] = 0;
                row["num"] = material ? num : 1;
                row["location"] = place;
                row["skill_id"] = skillId;
                table.Add(row);
            }
            table.Save();
            return intval(row["id"]);
        }

        public JsonData GetPlayerGoodsByGoodsId(int goodsId)
        {
            JsonData cond = new JsonData();
            cond["goods_id"] = goodsId;
            return M("goods").where(cond).find();
        }

        /// <summary>
        /// The result is an MData with no path, so saving it writes nothing. Rows come in table
        /// order, not in the order of ids, and ids with no row are skipped.
        /// </summary>
        public JsonData getListByIds(string table, string field, List<int> ids)
        {
            MData ret = new MData();
            MData rows = M(table);
            for (int i = 0; i < rows.Count; i++)
            {
                if (ids.Contains(intval(rows[i][field])))
                {
                    ret.Add(rows[i]);
                }
            }
            return ret;
        }

        public JsonData getPlayerGoodsList(List<int> ids)
        {
            return getListByIds("goods", "id", ids);
        }

        public JsonData getPlayerSkillList(List<int> ids)
        {
            return getListByIds("skill", "id", ids);
        }

        public void SendPlayerInfo()
        {
            // LocalManager.MakeReply reacts to the "player" key by resetting the role manager's
            // player data.
            RETURN_DATA["player"] = PLAYER_INFO;
        }

        public void SaveLog(string action, string desc = "", JsonData goods = null)
        {
            JsonData log = new JsonData();
            log["action"] = action;
            log["desc"] = desc;
            // goods is stored as serialized JSON text, so the log row holds a string rather than a
            // nested object.
            log["goods"] = goods == null ? null : MData.Json(goods);
            log["time"] = time();
            M("player_log").Add(log);
            M("player_log").Save();
        }

        public void SaveLog(string action, JsonData goods)
        {
            SaveLog(action, string.Empty, goods);
        }

        /// <summary>
        /// Uses the first row with that goods_id and fails with no change when there is no row or
        /// too few. A row brought to zero is taken out of the table before saving.
        /// </summary>
        public bool CostPlayerMaterial(int goodsId, int num)
        {
            JsonData row = GetPlayerGoodsByGoodsId(goodsId);
            if (row == null || intval(row["num"]) < num)
            {
                return false;
            }
            row["num"] = intval(row["num"]) - num;
            if (intval(row["num"]) == 0)
            {
                ((System.Collections.IList)M("goods")).Remove(row);
            }
            M("goods").Save();
            return true;
        }

        public bool CheckPlayerEnergy(int energy)
        {
            return intval(PLAYER_INFO["energy"]) - PLAYER_RAND_NUM >= energy;
        }

        public void CostPlayerEnergy(int energy)
        {
            // When energy is already at or above the cap before spending, the regeneration start
            // time is set to now.
            if (intval(PLAYER_INFO["energy"]) - PLAYER_RAND_NUM >= intval(PLAYER_INFO["max_energy"]))
            {
                PLAYER_INFO["last_energy_time"] = time();
            }
            PLAYER_INFO["energy"] = intval(PLAYER_INFO["energy"]) - energy;
            M("player").Save();
        }

        public bool CostPlayerGold(int gold)
        {
            if (intval(PLAYER_INFO["gold"]) < gold)
            {
                return false;
            }
            PLAYER_INFO["gold"] = intval(PLAYER_INFO["gold"]) - gold;
            M("player").Save();
            return true;
        }

        /// <summary>
        /// The skill table is not saved here; the new row stays only in the cache until
        /// M("skill").Save() is called.
        /// </summary>
        public int addPlayerSkill(int playerId, int skillId, int level, int exp)
        {
            JsonData row = new JsonData();
            row["id"] = GetAutoId("skill");
            row["player_id"] = playerId;
            row["skill_id"] = skillId;
            row["acttype"] = skillId;
            row["level"] = level;
            row["exp"] = exp;
            M("skill").Add(row);
            return intval(row["id"]);
        }

        public int PushGoodsInMail(int type, string title, string content, string goods, int num, string skillId, string extra)
        {
            JsonData row = new JsonData();
            row["id"] = GetAutoId("mail");
            row["player_id"] = PLAYER_ID;
            row["type"] = type;
            row["title"] = title;
            row["content"] = content;
            // The award is stored as "goods|num", in the same form give_goods splits.
            row["award"] = goods + "|" + num;
            row["skill_id"] = skillId;
            row["extra"] = extra;
            row["status"] = 0;
            row["time"] = time();
            M("mail").Add(row);
            M("mail").Save();
            return intval(row["id"]);
        }

        /// <summary>
        /// Each op is "name", "name|count" or a form with three or more parts. Only tasks whose
        /// state is below TASK_FINISH and whose op equals the name are changed. With three or more
        /// parts, num becomes 1 when the whole op equals the task's condition and otherwise stays
        /// the same. Otherwise num grows by count, or by 1 when there is no count. For example,
        /// "kill|3" takes num 4 to 7, and with total_num 6 the task becomes TASK_FINISH.
        /// </summary>
        public JsonData CheckTask(string[] ops)
        {
            MData tasks = M("player_task");
            foreach (string op in ops)
            {
                string[] args = explode("|", op);
                for (int i = 0; i < tasks.Count; i++)
                {
                    JsonData t = tasks[i];
                    // goods and wanmeitongguan are states, not counts: CheckTaskBefore checks them.
                    if (intval(t["state"]) >= intval(C("TASK_FINISH")) || t["op"].ToString() != args[0] || op == "goods" || op == "wanmeitongguan")
                    {
                        continue;
                    }
                    if (args.Length > 2)
                    {
                        t["num"] = t["condition"].ToString() == op ? 1 : intval(t["num"]);
                    }
                    else
                    {
                        t["num"] = intval(t["num"]) + (args.Length > 1 ? intval(args[1]) : 1);
                    }
                    if (intval(t["num"]) >= intval(t["total_num"]))
                    {
                        t["state"] = C("TASK_FINISH");
                    }
                }
            }
            tasks.Save();
            TaskModel model = new TaskModel();
            // Runs after the save, so TaskModel reads the updated task rows.
            model.CheckTaskBefore();
            return model.GetAllTaskInfo();
        }

        /// <summary>
        /// A negative price returns true and changes nothing. Otherwise price is added to total_pay
        /// as a double, and the method returns false.
        /// </summary>
        public bool CheckTotalPay(float price)
        {
            if (price < 0)
            {
                return true;
            }
            PLAYER_INFO["total_pay"] = double.Parse(PLAYER_INFO["total_pay"].ToString()) + price;
            M("player").Save();
            return false;
        }

        /// <summary>
        /// Starting one level above the current vip, raises vip one level at a time while total_pay
        /// reaches that level's totalPrice. It stops at the first level that is missing or not
        /// reached. price only gates the loop: a value of 0 or less skips it. total_pay is
        /// truncated by intval, so 150.5 counts as 150.
        /// </summary>
        public void CheckOpenVip(float price)
        {
            for (int level = intval(PLAYER_INFO["vip"]) + 1; price > 0; level++)
            {
                VIPVO vo = EquipManager.Instance.GetVIPVO(level);
                if (vo == null || intval(PLAYER_INFO["total_pay"]) < vo.totalPrice)
                {
                    break;
                }
                PLAYER_INFO["vip"] = level;
            }
            M("player").Save();
        }
    }
}
