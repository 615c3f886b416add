/*
 * Runs the local side of dungeon play. HandleCMD routes numbered commands to handlers, and each
 * handler fills the inherited RETURN_DATA table, which becomes the reply. Entering a map charges
 * energy, and then GetDropPool rolls the per-monster drops plus the part, weapon and core bundles
 * into the player_fuben and player_fuben2 tables. A later result submission only honours ids found
 * in the stored player_fuben row, so entering must come before submitting. Other handlers record
 * map progress, unlock maps and cities, and claim star, collection, gift-pack and paid bundle
 * rewards, editing PLAYER_INFO and saving the tables they touch.
 */
using System;
using System.Collections.Generic;
using LitJson;
using BrateLix.Local.DB;
using BrateLix.Scene.Map;
using BrateLix.Net.Command;
using BrateLix.Scene.VO.map;
using BrateLix.Scene.VO.TuJian;
using BralaVio.FightCorpse.VO;
using BralaVio.FightCorpse.VO.drop;
using BralaVio.FightCorpse.VO.Player;
using BralaVio.FightCorpse.Common;
using BrateLix.Scene.BackPack;
using UnityEngine;
using BrateLix.Scene.VO.BackPack;
using BralaVio.FightCorpse.VO.Role;
using BralaVio.FightCorpse.VO.LiBao;
using SDK.Reference;

namespace BrateLix.Local
{
	/// <summary>
	/// Has no fields of its own. It works only through the members it inherits from BaseModle:
	/// RETURN_DATA, PLAYER_INFO, PLAYER_ID, the M(table) accessor and the helper functions.
	/// </summary>
	public class FlightModel : BaseModle
	{
		public FlightModel()
		{
		}

		/// <summary>
		/// Always returns the serialized RETURN_DATA, so handlers report results, or an "error"
		/// key, by writing into it rather than by returning. Commands 30006 and 30008 are accepted
		/// but do nothing, and an unknown number produces the same serialized reply.
		/// </summary>
		public override string HandleCMD(int cmd, BaseCommand data)
		{
			switch (cmd)
			{
			case 12005:
				EnterScene((CCMD12005)data);
				break;
			case 30003:
				GetFuBenAward((CCMD30003)data);
				break;

			case 30004:
				GetTuJIanAward((CCMD30004)data);
				break;

			case 30005:
				GetTDrop((CCMD30005)data);
				break;
			case 30006:

				break;
			case 30007:
				BuyLiBao((CCMD30007)data);
				break;
			case 30008:

				break;
			case 30009:
				MakeChallengeDrop();
				break;
			case 30010:
				SubmitChallengeDrop(((CCMD30010)data).goods_str);
				break;
			case 20004:
				OnPlayerReLife();
				break;
			case 15305:
				OnSubmitFligthResult((CCMD15305)data);
				break;
			}

			return BaseModle.HashtableToString(RETURN_DATA);
		}

		/// <summary>
		/// Map types 1 and 4 charge energy and roll drops according to the difficulty model (1, 2
		/// or 3). Type 5 rolls drops without charging energy. Any other type only logs a home
		/// entry. If the map is not found, all of that is skipped, yet the reply still reports
		/// result 1.
		/// </summary>
		private void EnterScene(CCMD12005 data)
		{
			int map_id = data.mapId;
			int city_id = data.cityId;
			int model = data.model;

			MapVO MapVO = MapManager.Instance.GeMapVOById(city_id, map_id);

			if (!empty(MapVO))
			{
				if (MapVO.type == 1 || MapVO.type == 4)
				{
					// The default is energy1, so a model outside 1..3 is charged at the
					// normal-difficulty cost.
					int energy = MapVO.energy1;
					if (model == 1)
					{
						energy = MapVO.energy1;
					}
					else if (model == 2)
					{
						energy = MapVO.energy2;
					}
					else if (model == 3)
					{
						energy = MapVO.energy3;
					}

					// When energy is short, the method leaves before changing any state, with only
					// the error key set.
					if (!CheckPlayerEnergy(energy))
					{
						RETURN_DATA["error"] = L("ENERGY_NOT_ENOUGH");
						return;
					}

					// Regained energy is credited from elapsed time before the cost is taken. The
					// restore after spending recomputes energy_time in PLAYER_INFO against the
					// reduced value.
					RestorePlayerEnergy();
					CostPlayerEnergy(energy);
					RestorePlayerEnergy();

					//获取掉落池
					int drop_id = MapVO.dropid;
					// Difficulty picks the drop package: model 2 uses dropid1, model 3 uses
					// dropid2, and anything else uses dropid.
					if (model == 2)
					{
						drop_id = MapVO.dropid1;
					}
					else if (model == 3)
					{
						drop_id = MapVO.dropid2;
					}
					JsonData pool = GetDropPool(city_id, map_id, MapVO.GetMonsterNum(), drop_id);
					// The client gets the three lists GetDropPool builds: per-monster drops, the
					// monster-package bundles, and the remaining bundles.
					RETURN_DATA["drop"] = pool["drop"];
					RETURN_DATA["tdrop"] = pool["tdrop"];
					RETURN_DATA["odrop"] = pool["odrop"];

					// Each paid entry resets relive_times to 0 and saves the player table.
					this.ResetReLiveTimes();
					SendPlayerInfo();
					// This difficulty label is used only in the log text.
					string modelname = "普通难度";
					if (model == 2)
					{
						modelname = "困难难度";
					}
					else if (model == 3)
					{
						modelname = "地狱难度";
					}
					this.SaveLog(C("ATCION_ENTER_FUBEN"), MapVO.name + ",模式：" + modelname);
				}
				else if (MapVO.type == 5)
				{
					// Type 5 maps roll the same pool and only odrop is returned. GetDropPool still
					// writes the per-monster drops and the bundle rows to the player tables.
					int drop_id = MapVO.dropid;
					if (model == 2)
					{
						drop_id = MapVO.dropid1;
					}
					else if (model == 3)
					{
						drop_id = MapVO.dropid2;
					}
					JsonData pool = this.GetDropPool(city_id, map_id, MapVO.GetMonsterNum(), drop_id);
					RETURN_DATA["odrop"] = pool["odrop"];
				}
				else
				{
					this.SaveLog(C("ATCION_ENTER_HOME"));
				}
			}
			// Runs on every path that does not return early, including a missing map. "times" is
			// always 0 here, and revivecost is the raw config value, whereas OnPlayerReLife passes
			// it through intval.
			SendPlayerInfo();
			RETURN_DATA["result"] = 1;
			RETURN_DATA["sceneid"] = map_id;
			RETURN_DATA["times"] = 0;
			RETURN_DATA["revivecost"] = C("RELIVE_TIMES_BASE_COST");
		}

		/// <summary>
		/// Saves immediately, so the reset persists even if the caller fails later.
		/// </summary>
		public void ResetReLiveTimes()
		{
			PLAYER_INFO["relive_times"] = 0;
			this.M("player").Save();
		}

		/**
		 * 计算掉落
		 * */
		public JsonData GetDropPool(int city_id, int map_id, int monster_num, int dropid)
		{
			// 清除记录场景的掉落
			var pool = M("player_fuben");
			// player_fuben holds one record for the current run, so it is emptied and saved first.
			// Drops from an earlier run that were never submitted are discarded, and a submit can
			// only match this entry. If the drop package is missing, the table stays empty and all
			// three returned lists are empty.
			pool.Clear();
			pool.Save();
			JsonData data = null;

			// Collects every rolled item id followed by '|', and becomes the stored "drop" string.
			string DropStr = string.Empty;//最终掉落存储数据

			// 获取掉落包
			DropVO drop = DropManager.Instance.GetDropVOById(dropid);

			// One slot per monster; a 0 means that monster drops nothing.
			JsonData RETURN_DATA_DROP = new JsonData();

			var poolT = new MData();

			var poolO = new MData();

			if (drop != null)
			{
				int droppro = 0;
				List<int> droplist = new List<int>();
				List<int> oudroplist = new List<int>();
				// droplist and oudroplist are parallel: index k holds an item id and its weight,
				// so an index picked by get_rand over the weights maps back to the id. droppro is
				// the same package-wide chance on every pass, and it stays 0 if the package has no
				// items.
				foreach (ItemVO itm in drop.items)
				{
					droppro = drop.droppro;
					this.array_push(oudroplist, itm.probability);
					this.array_push(droplist, itm.id);
				}
				// 生成掉落队列

				int i;
				// The list is filled first so the next loop can assign by index.
				for (i = 0; i < monster_num; i++)
				{
					RETURN_DATA_DROP.Add(0);
				}
				for (i = 0; i < monster_num; i++)
				{
					// Random.Range on ints excludes the upper bound, so the roll is 1..99. For
					// example, droppro 30 succeeds on rolls 1..30, and droppro 99 or more always
					// drops. With no items, droppro stays 0 and this branch never indexes the
					// empty lists.
					if (droppro >= UnityEngine.Random.Range(1, 100))
					{
						int inde = this.get_rand(oudroplist);
						RETURN_DATA_DROP[i] = droplist[inde];
						// For example, monsters rolling items 5 and 9 give DropStr "5|9|". The
						// trailing separator leaves an empty last piece when the string is split.
						DropStr += droplist[inde] + "|";
					}
				}

				// 记录到player_fuben
				int aid = this.GetAutoId(pool.name);
				// The row keeps the city, map and package, so a submit can look up item data
				// through drop_id. Status 0 marks it as not yet submitted.
				pool["id"] = aid;
				pool["player_id"] = PLAYER_ID;
				pool["city_id"] = city_id;
				pool["map_id"] = map_id;
				pool["drop_id"] = dropid;
				pool["drop"] = DropStr;
				pool["rand"] = string.Empty;
				pool["f_time"] = time();
				pool["status"] = 0;
				pool.Save();

				//获取地图对象
				MapVO mapvo = MapManager.Instance.GeMapVOById(city_id, map_id);

				string droparr = string.Empty;
				// Gathers the non-zero dropId of each monster in the map's areas, joined by '|'.
				// For example, monsters with 0, 7, 7 and 12 give "7|7|12". Repeats are kept, so
				// each such monster yields its own bundle.
				foreach ( AreaVO area in mapvo.areas)
				{
					foreach (AreaMonsterVO monster in area.monsterList)
					{
						if (monster.dropId != 0)
						{
							if (empty(droparr))
							{
								droparr = monster.dropId + "";
							}
							else
							{
								droparr = droparr + "|" + monster.dropId;
							}
						}
					}
				}

				// player_fuben2 holds claimable bundles keyed by an auto id. It is cleared only
				// when the map has monster dropIds; otherwise earlier rows stay and the new ones
				// are appended.
				var poolI = this.M("player_fuben2");
				string PartDrop = string.Empty;
				//获取掉落款包，大部件，和武器
				if (!empty(droparr))
				{
					//组件掉落2
					poolI.Clear();
					string[] dd = this.explode("|", droparr);
					droplist.Clear();
					oudroplist.Clear();
					// Each monster package yields three distinct items through GetDropItem. The
					// same auto id is stored in the row and sent in tdrop as "code", and that code
					// is what GetTDrop receives to claim the bundle.
					foreach (string did in dd)
					{
						PartDrop = GetDropItem(this.intval(did), 3);
						data = new JsonData();
						aid = this.GetAutoId(poolI.name);
						data["id"] = aid;
						data["player_id"] = PLAYER_ID;
						data["city_id"] = city_id;
						data["map_id"] = map_id;
						data["drop_id"] = did;
						data["items_id"] = PartDrop;
						data["f_time"] = time();
						poolI.AddData(data, false);

						data = new JsonData();
						data["code"] = aid;
						data["drop_id"] = did;
						data["items"] = PartDrop;
						poolT.AddData(data, false);
					}
				}

				// 武器掉落
				int drop_w_id = 10005;
				PartDrop = GetDropItem(this.intval(drop_w_id), 3);
				// The three ids from GetDropItem are rejoined one by one. At i2 == 2 the joined
				// string is stored as a bundle with a new auto id and then reset.
				string[] Pardinfo = this.explode("|", PartDrop);
				PartDrop = string.Empty;
				for (int i2 = 0; i2 < 3; i2++)
				{
					if (PartDrop == string.Empty)
					{
						PartDrop = Pardinfo[i2];
					}else
					{
						PartDrop = PartDrop + "|" + Pardinfo[i2];
					}
					if (i2 == 2 || i2 == 5 )
					{
						data = new JsonData();
						aid = this.GetAutoId(poolI.name);
						data["id"] = aid;
						data["player_id"] = PLAYER_ID;
						data["city_id"] = city_id;
						data["map_id"] = map_id;
						data["drop_id"] = drop_w_id;
						data["items_id"] = PartDrop;
						data["f_time"] = time();
						poolI.AddData(data, false);

						data = new JsonData();
						data["code"] = aid;
						data["drop_id"] = drop_w_id;
						data["items"] = PartDrop;
						poolO.AddData(data, false);
						PartDrop = string.Empty;
					}

				}
				// A second roll of the same package, stored as a separate bundle with its own
				// code.
				PartDrop = GetDropItem(this.intval(drop_w_id), 3);
				Pardinfo = this.explode("|", PartDrop);
				PartDrop = string.Empty;
				for (int i2 = 0; i2 < 3; i2++)
				{
					if (PartDrop == string.Empty)
					{
						PartDrop = Pardinfo[i2];
					}
					else
					{
						PartDrop = PartDrop + "|" + Pardinfo[i2];
					}
					if (i2 == 2 || i2 == 5 )
					{
						data = new JsonData();
						aid = this.GetAutoId(poolI.name);
						data["id"] = aid;
						data["player_id"] = PLAYER_ID;
						data["city_id"] = city_id;
						data["map_id"] = map_id;
						data["drop_id"] = drop_w_id;
						data["items_id"] = PartDrop;
						data["f_time"] = time();
						poolI.AddData(data, false);

						data = new JsonData();
						data["code"] = aid;
						data["drop_id"] = drop_w_id;
						data["items"] = PartDrop;
						poolO.AddData(data, false);
						PartDrop = string.Empty;
					}
				}


				// 核心掉落
				if (city_id == 1 && map_id == 101 ||
				    city_id == 0 && map_id == 603)
				{
					drop_w_id = 10002;
				}
				else
				{
					drop_w_id = 10003;
				}
				// The core bundle's package depends on the map: city 1 map 101 and city 0 map 603
				// use 10002, and every other map uses 10003. It is rolled once, and then
				// player_fuben2 is saved a single time for all bundles added above.
				PartDrop = GetDropItem(this.intval(drop_w_id), 3);
				data = new JsonData();
				aid = this.GetAutoId(poolI.name);
				data["id"] = aid;
				data["player_id"] = PLAYER_ID;
				data["city_id"] = city_id;
				data["map_id"] = map_id;
				data["drop_id"] = drop_w_id;
				data["items_id"] = PartDrop;
				data["f_time"] = time();
				poolI.AddData(data, false);

				data = new JsonData();
				data["code"] = aid;
				data["drop_id"] = drop_w_id;
				data["items"] = PartDrop;
				poolO.AddData(data, false);
				poolI.Save();
			}

			//返回掉落列表
			JsonData RETURN_DATA = new JsonData();
			// drop is the per-monster list. tdrop and odrop are bundle lists whose entries carry
			// code, drop_id and items.
			RETURN_DATA["drop"] = RETURN_DATA_DROP;
			RETURN_DATA["tdrop"] = poolT;
			RETURN_DATA["odrop"] = poolO;
			return RETURN_DATA;
		}

		/**
		 * 机关获得组件
		 * */
		public int MakeLocalDrop(int dropId, List<int> itemList)
		{
			// Stores a caller-supplied item list as one claimable bundle without rolling; for
			// example, items [3, 8] become "3|8". City and map are 0, and the returned auto id is
			// the code GetTDrop uses to claim the bundle. An empty list stores an empty items
			// string.
			var pool = this.M("player_fuben2");
			string PartDrop = string.Empty;
			foreach (int itemid in itemList)
			{
				if (PartDrop == string.Empty)
				{
					PartDrop = itemid.ToString();
				}
				else
				{
					PartDrop =PartDrop + "|" + itemid.ToString();
				}
			}
			//组件掉落
			JsonData data = new JsonData();
			int aid = this.GetAutoId(pool.name);
			data["id"] = aid;
			data["player_id"] = PLAYER_ID;
			data["city_id"] = 0;
			data["map_id"] = 0;
			data["drop_id"] = dropId;
			data["items_id"] = PartDrop;
			data["f_time"] = time();
			pool.AddData(data, false);
			pool.Save();
			return aid;
		}


		/**
		 * 获取补给品列表
		 * @param drop_id
		 * @param num
		 * @return 
		 * */
		private string GetDropItem(int drop_id, int num)
		{
			// Draws num items without replacement. Each pick removes the chosen id and its weight
			// from the parallel lists so the same item cannot come up again. For example, items A,
			// B, C, D with num 3 give three different ids such as "C|A|D". A missing package
			// returns an empty string.
			List<int> droplist = new List<int>();
			List<int> oudroplist =new List<int>();
			string allItem = string.Empty;

			// 获取掉落包
			DropVO drop = DropManager.Instance.GetDropVOById(drop_id);
			int itemId;
			if (drop != null)
			{
				foreach (ItemVO itm in drop.items)
				{
					this.array_push(oudroplist, itm.probability);
					this.array_push(droplist, itm.id);
				}

				// 循环随机掉落
				for (int i = 0; i < num; i++)
				{
					int dInex = this.get_rand(oudroplist);
					itemId = droplist[dInex];
					if (allItem == string.Empty)
					{
						allItem = itemId.ToString();
					}
					else
					{
						allItem = allItem + "|" + itemId.ToString();
					}
					droplist.RemoveAt(dInex);
					oudroplist.RemoveAt(dInex);
				}
			}
			return allItem;
		}

		public void InitPlayerMap()
		{
			// Builds the player's progress rows for each existing city from 1 to 10, plus every
			// map of the configured limited city, then saves once. Only the first listed map of
			// city 1 starts with status_1 = 1; every other row starts at 0. Existing rows are not
			// cleared first.
			var pool = M("player_map");

			// J counts maps within one city and is reset for each city, so the opening check can
			// only match the first map of city 1.
			int J = 0;
			CityVO cityvo = null;
			JsonData data = null;
			for (int i = 1; i <= 10; i++)
			{
				cityvo = MapManager.Instance.GetCityVOById(i);
				if (cityvo == null) {
					continue;
				}
				foreach (MapVO mapvo in cityvo.maps) {
					data = new JsonData();
					data ["player_id"] = PLAYER_ID;
					data ["city_id"] = cityvo.id;
					data ["map_id"] = mapvo.id;
					data ["openday"] = mapvo.openday;
					data ["start_date"] = 0;
					data ["end_date"] = 0;
					data ["score"] = 0;
					data ["star_1"] = 0;
					data ["star_2"] = 0;
					data ["star_3"] = 0;
					data ["level"] = 1;
					data ["status_1"] = 0;
					data ["status_2"] = 0;
					data ["status_3"] = 0;
					data ["level"] = 0;
					if (i == 1 && J == 0) {
						data ["status_1"] = 1;
					}
					J++;
					pool.AddData(data, false);
				}
				J = 0;
			}

			// 将限时副本城市所有地图加入
			cityvo = MapManager.Instance.GetCityVOById(this.intval(C("LIMIT_FUBEN_CITYID")));
			if (cityvo != null)
			{
				foreach (MapVO mapvo in cityvo.maps)
				{
					data = new JsonData();
					data["player_id"] = PLAYER_ID;
					data["city_id"] = cityvo.id;
					data["map_id"] = mapvo.id;
					data["openday"] = mapvo.openday;
					data["start_date"] = 0;
					data["end_date"] = 0;
					data["score"] = 0;
					data["star_1"] = 0;
					data["star_2"] = 0;
					data["star_3"] = 0;
					data["status_1"] = 0;
					data["status_2"] = 0;
					data["status_3"] = 0;
					data["level"] = 0;
					pool.AddData(data, false);
				}
			}
			pool.Save();
		}

		public MData GetPlayerMap()
		{
			// Returns every player_map row. A limited-city row gets isshow 1 only when its openday
			// equals today's weekday, and 0 otherwise. The first matching limited map whose
			// status_1 is 0 is set to 1. The method writes isshow and status_1 onto the rows it
			// reads but does not save them.
			MData pool = M("player_map");
			MData retpool = new MData();
			// DayOfWeek puts Sunday at 0. Mapping it to 7 makes the range Monday 1 through Sunday
			// 7, so on Sunday only openday 7 matches.
			int dayofweek = (int)DateTime.Today.DayOfWeek;
			if (dayofweek == 0)
			{
				dayofweek = 7;
			}
			int J = 0;
			for (int i = 0; i < pool.Count; i++)
			{
				JsonData data = pool[i];
				// Rows outside the limited city keep isshow as the string "1", while limited rows
				// get the number 1 or 0.
				data["isshow"] = "1";
				if (this.intval(data["city_id"]) == this.intval(C("LIMIT_FUBEN_CITYID")))
				{
					if (this.intval(data["openday"]) == dayofweek)
					{
						data["isshow"] = 1;
						if (J == 0 && this.intval(data["status_1"]) == 0)
						{
							data["status_1"] = 1;
						}
						J++;
					}
					else
					{
						data["isshow"] = 0;
					}
					retpool.Add(data);
				}
				else
				{
					retpool.Add(data);
				}

			}
			return retpool;
		}

		public void GetFuBenAward(CCMD30003 data)
		{
			// Grants a city's star reward once. An existing player_fuben_award row for this cityid
			// and star blocks repeats, and a row with status 2 is added after granting. When such
			// a row already exists, nothing is granted and no error key is set.
			int cityId = data.cityId;
			int star = data.star;

			JsonData insertdata = new JsonData();
			insertdata["cityid"] = cityId;
			insertdata["star"] = star;

			MData getgoods = new MData();
			JsonData info = null;
			JsonData check = M("player_fuben_award").where(insertdata).find();
			if (check == null)
			{
				FuBenAwardVO fubenawardvo = MapManager.Instance.GetFuBenAwardVO(cityId + "_" + star);
				if (!empty(fubenawardvo.goods))
				{
					// The goods string is a comma list of '|' entries. This first pass checks
					// backpack room for every non-material item before anything is given, so a
					// full backpack leaves the whole reward unclaimed.
					string[] goodsarr = this.explode(",", fubenawardvo.goods);
					List<int> mailarr = new List<int>();
					foreach (string gd in goodsarr)
					{
						string[] ginfo = this.explode("|", gd);
						int goods_id = this.intval(ginfo[0]);
						int star_id = this.intval(ginfo[2]);
						GoodsBasic goodbasicvo = GoodsListManage.Instance.getBasicGood(goods_id);
						int type = goodbasicvo.type;
						int subtype = goodbasicvo.subtype;
						if (!CheckIsMaterial(type, subtype) && !CheckPlayerBackPack(star_id))
						{
							RETURN_DATA["error"] = L("BACKPACK_IS_FULL");
							return;
						}
					}
					// The second pass gives each entry: a positive star builds a goods_id|star
					// key, and otherwise the bare id is used. The returned ids feed
					// getPlayerGoodsList for the reply.
					foreach (string gd in goodsarr)
					{
						string[] ginfo = this.explode("|", gd);
						int goods_id = this.intval(ginfo[0]);
						int star_id = this.intval(ginfo[1]);
						int num = this.intval(ginfo[2]);
						info = new JsonData();
						info["goods_id"] = goods_id;
						info["num"] = num;
						getgoods.Add(info);
						int tmpinfo = 0;
						if (star_id > 0)
						{
							tmpinfo = this.give_goods(goods_id + "|" + star_id, C("IN_BACKPACK"), num, 0);
						}
						else
						{
							tmpinfo = this.give_goods(goods_id.ToString(), C("IN_BACKPACK"), num, 0);
						}
						this.array_push(mailarr, tmpinfo);
					}
					RETURN_DATA["goods"] = getPlayerGoodsList(mailarr);
				}

				//经验
				int expp = this.intval(fubenawardvo.exp);
				if (expp > 0)
				{
					RETURN_DATA["old_level"] = PLAYER_INFO["level"];
					RETURN_DATA["old_energy"] = PLAYER_INFO["energy"];
					PLAYER_INFO["exp"] = this.intval(PLAYER_INFO["exp"]) + expp;
					CheckPlayerLevelUp(PLAYER_INFO);
					RETURN_DATA["new_level"] = PLAYER_LEVEL;
					RETURN_DATA["new_energy"] = this.intval(PLAYER_INFO["energy"]) - PLAYER_RAND_NUM;
				}

				//领取金币
				expp = fubenawardvo.gold;
				if (expp > 0)
				{

					PLAYER_INFO["gold"] = this.intval(PLAYER_INFO["gold"]) + expp;
					info = new JsonData();
					info["goods_id"] = C("GOODS_GOLD");
					info["num"] = expp;
					getgoods.Add(info);
				}

				//领取钻石
				expp = fubenawardvo.cash;
				if (expp > 0)
				{

					PLAYER_INFO["cash"] = this.intval(PLAYER_INFO["cash"]) + expp;
					info = new JsonData();
					info["goods_id"] = C("GOODS_CASH");
					info["num"] = expp;
					getgoods.Add(info);
				}

				//领取体力
				expp = fubenawardvo.energy;
				if (expp > 0)
				{

					PLAYER_INFO["energy"] = this.intval(PLAYER_INFO["energy"]) + expp;
					info = new JsonData();
					info["goods_id"] = C("GOODS_POWER");
					info["num"] = expp;
					getgoods.Add(info);
				}

				//领取精力
				expp = fubenawardvo.love;
				if (expp > 0)
				{

					PLAYER_INFO["love"] = this.intval(PLAYER_INFO["love"]) + expp;
					info = new JsonData();
					info["goods_id"] = C("GOODS_LOVE");
					info["num"] = expp;
					getgoods.Add(info);
				}

				JsonData awardRow = new JsonData();
				awardRow["player_id"] = PLAYER_ID;
				awardRow["cityid"] = cityId;
				awardRow["star"] = star;
				awardRow["status"] = 2;
				M("player_fuben_award").AddData(awardRow);
				M("player_fuben_award").Save();
				RETURN_DATA["gotGoods"] = getgoods;

				insertdata.Clear();
				insertdata["cityid"] = cityId;
				insertdata["star"] = star;
				// The reply carries the award rows for this city and star, including the one just
				// added.
				RETURN_DATA["fubenaward"] = M("player_fuben_award").where(insertdata).select();
				SendPlayerInfo();
				M("player").Save();
				SaveLog("ATCION_FUBEN_AWARD", getgoods);
			}
		}

		public JsonData GetAllFuBenAward()
		{
			// Returns the whole player_fuben_award table as stored.
			return M("player_fuben_award");
		}

		public JsonData GetAllTuJianAward()
		{
			// Returns the whole player_tujian table as stored.
			return M("player_tujian");
		}

		/**
		 * 体力回复函数
		 * */
		public JsonData RestorePlayerEnergy()
		{
			// Adds one energy per elapsed interval since last_energy_time, using the interval from
			// career 1. Stored energy carries PLAYER_RAND_NUM on top of the real value, so
			// comparisons subtract it. When real energy is already at or above max_energy, nothing
			// changes and energy_time is 0.
			int energy = this.intval(PLAYER_INFO["energy"]);
			//最大体力 
			int maxenergy = this.intval(PLAYER_INFO["max_energy"]);
			JsonData retdata = new JsonData();
			int energy_time = 0; //距离下一次体力加成时间
			if (maxenergy > (energy - PLAYER_RAND_NUM))
			{

				CareerVO career_info = MapManager.Instance.GetCareerInfo(1); //1为初始职业
				int energy_time_pip = career_info.energy_time;
				JsonData intervaltime = timediff(this.intval(PLAYER_INFO["last_energy_time"]), (int)time());
				// For example, with an interval of 6 and a "min" value of 20, getencry is 3.
				// Energy rises by 3, and last_energy_time advances by 3*6*60 = 1080, which keeps
				// the leftover 2 minutes counting toward the next point.
				int getencry = Mathf.FloorToInt(this.intval(intervaltime["min"]) / (float)energy_time_pip);
				if (getencry > 0)
				{
					//能量恢复
					energy = energy + getencry;
					// A gain past the cap is cut to max_energy plus the offset, and the countdown
					// becomes 0 because the bar is full.
					if (energy - PLAYER_RAND_NUM >= maxenergy)
					{
						energy = maxenergy + PLAYER_RAND_NUM;
						energy_time = 0;
					}
					else
					{
						//计算下次下次恢复倒计时
						energy_time = energy_time_pip * 60;
					}
					PLAYER_INFO["energy"] = energy;
					PLAYER_INFO["last_energy_time"] = this.intval(PLAYER_INFO["last_energy_time"]) + getencry * energy_time_pip * 60;
					M("player").Save();
				}
				else
				{
					// No full interval has passed yet, so the countdown is the interval in seconds
					// minus the "sec" value from timediff.
					energy_time = energy_time_pip * 60 - this.intval(intervaltime["sec"]);
				}
			}
			PLAYER_INFO["energy_time"] = energy_time;
			retdata["energy"] = energy;
			retdata["energy_time"] = energy_time;
			return retdata;
		}

		public void OnSubmitFligthResult(CCMD15305 data)
		{
			// Processes a finished run. It checks the client's drops against the stored
			// player_fuben row, updates best results and unlock flags in player_map, and grants
			// gold, cash, experience and goods. It then runs task checks and clears the run
			// record. If no run record exists, it returns with an empty reply.
			int _cityId = data.cityId;
			int _mapId = data.mapId;
			int _score = data.score;
			int _star = data.star;
			int _level = data.level;
			int _monster_num = data.monster_num;
			List<int> drop_list = new List<int>();

			// goods_str lists the item ids the client claims, separated by '|'. Only ids that also
			// appear in the stored drop string are kept, so ids that were never rolled are
			// ignored.
			string[] webdroparrr = this.explode("|", data.goods_str);
			foreach (string webdro in webdroparrr)
			{
				drop_list.Add(this.intval(webdro));
			}

			JsonData where = new JsonData();
			where["city_id"] = _cityId;
			where["map_id"] = _mapId;
			where["status"] = 0;
			MData drops = M("player_fuben");

			if (empty(drops))
			{
				return;
			}

			List<int> pooldrops = new List<int>();
			string[] drops_arr = this.explode("|", drops["drop"]);
			int moeny_sqrt = 0;
			foreach (int sqrt in drop_list)
			{
				if (this.in_array(sqrt, drops_arr))
				{
					this.array_push(pooldrops, sqrt);
				}
			}
			int drop_id = this.intval(drops["drop_id"]);
			DropVO dropvo = DropManager.Instance.GetDropVOById(drop_id);
			int exp_drops = 0;
			int cash_drop = 0;
			List<string> droptask = new List<string>();
			// Type 1 items add to exp_drops, which is later added to gold. Type 7 items add cash,
			// and type 6 items are queued as goods_id|num to be given. Other types are ignored.
			foreach (int drop in pooldrops)
			{
				ItemVO itemvo = dropvo.GetItemById(drop);
				if (itemvo == null)
				{
					continue;
				}
				if (itemvo.type == 1)
				{
					exp_drops += itemvo.num;
				}
				else if (itemvo.type == 7)
				{
					cash_drop += itemvo.num;
				}
				else if (itemvo.type == 6)
				{
					this.array_push(droptask, itemvo.goods_id + "|" + itemvo.num);
				}

			}
			//存储地图分数星级

			where.Clear();
			where["city_id"] = _cityId;
			where["map_id"] = _mapId;
			// _level chooses the fields: 2 uses star_2 and status_2, 3 uses star_3 and status_3,
			// and any other value uses star_1 and status_1. Score, the chosen star field and level
			// only ever rise.
			JsonData info = M("player_map").where(where).find();
			string whstar = "status_1";
			string whscore = "star_1";

			if (_level == 3)
			{
				whstar = "status_3";
				whscore = "star_3";
			}
			else if (_level == 2)
			{
				whstar = "status_2";
				whscore = "star_2";
			}
			if (_score >= this.intval(info["score"]))
			{
				info["score"] = _score;
			}
			else
			{
				info["score"] = this.intval(info["score"]);
			}
			if (_star >= this.intval(info[whscore]))
			{
				info[whscore] = _star;
			}
			else
			{
				info[whscore] = this.intval(info[whscore]);
			}
			if (_level >= this.intval(info["level"]))
			{
				info["level"] = _level;
			}
			else
			{
				info["level"] = info["level"];
			}
			// Status 2 marks this map cleared at the chosen difficulty. The unlock steps below
			// treat 1 as open and below 2 as not cleared.
			info[whstar] = 2;


			MData citymapinfo;
			int openday = this.intval(info["openday"]);
			where.Clear();
			where["city_id"] = _cityId;
			// The city's rows decide whether the city is passed. For the limited city, only maps
			// sharing this map's openday count; for any other city, every map must have status_1
			// of at least 2. Only status_1 is checked, whatever the difficulty.
			citymapinfo = M("player_map").where(where).select();
			//开启下一个地图
			bool IsNextCity = false;
			bool pass_city = true;
			//通过当前城市
			if (_cityId == this.intval(C("LIMIT_FUBEN_CITYID")))
			{
				//判断本日开放副本是否通过
				for (int i = 0; i < citymapinfo.Count; i++)
				{
					info = citymapinfo[i];
					if (this.intval(info["openday"]) == openday && this.intval(info["status_1"]) < 2)
					{
						pass_city = false;
						break;
					}
				}
			}
			else
			{
				for (int i = 0; i < citymapinfo.Count; i++)
				{
					info = citymapinfo[i];
					if (this.intval(info["status_1"]) < 2)
					{
						pass_city = false;
						break;
					}
				}
			}
			//当前地图开启下一张
			string openmap = string.Empty;
			// A pass at level 1 opens the next city through openNewCity (except for the limited
			// city) and selects the status_2 tier. A pass at level 2 selects status_3. The city's
			// first map by map_id, limited to this openday for the limited city, gets that tier
			// set to 1 if it is still 0, and _mapId moves to that map.
			if (pass_city)
			{
				if (_level == 1)
				{
					if (_cityId != this.intval(C("LIMIT_FUBEN_CITYID")))
					{
						//打通本城，开启下一城市
						CityVO city_info = MapManager.Instance.GetCityVOById(_cityId + 1);
						if (city_info != null)
						{
							IsNextCity = true;
							this.openNewCity(_cityId + 1);
						}
					}
					openmap = "status_2";
				}
				else if (_level == 2)
				{
					openmap = "status_3";
				}
				// 开启下一张地图
				if (!empty(openmap))
				{

					if (_cityId == this.intval(C("LIMIT_FUBEN_CITYID")))
					{
						where.Clear();
						where["city_id"] = _cityId;
						where["openday"] = openday;
						citymapinfo = M("player_map").where(where).select().order("map_id");
					}
					else
					{
						where.Clear();
						where["city_id"] = _cityId;
						citymapinfo = M("player_map").where(where).select().order("map_id");
					}
					JsonData mapnextinfo = citymapinfo[0];
					// ToJson on the integer 0 gives "0", so only rows whose tier was never opened
					// are changed.
					if (mapnextinfo[openmap].ToJson() == "0")
					{
						_mapId = this.intval(mapnextinfo["map_id"]);
						mapnextinfo[openmap] = 1;
					}
				}
			}
			//开启下一张地图
			if (!IsNextCity)
			{
				where.Clear();
				where["city_id"] = _cityId;
				where["map_id"] = _mapId + 1;
				// Unless a new city was opened, the map with the next id in this city has the
				// current difficulty's status raised to 1 if it is below 1. For example, clearing
				// map 102 at level 2 opens status_2 of map 103.
				info = M("player_map").where(where).find();
				if (info != null && this.intval(info[whstar]) < 1)
				{
					info[whstar] = 1;
				}
			}
			where.Clear();
			where["city_id"] = _cityId;
			where["map_id"] = _mapId;
			// A single save writes all player_map edits made above.
			M("player_map").Save();

			//领取本次奖励

			CityVO city = MapManager.Instance.GetCityVOById(_cityId);
			// Rewards are read from data.mapId rather than _mapId, because _mapId may have moved
			// to another map above.
			MapVO map = city.GetMapVo(data.mapId);
			int Pexp = map.gold;
			// map.exp is a comma list indexed by difficulty. For example, "100,150,220" with
			// _level 2 gives 150. A level below 1 counts as 1, and a level past the end of the
			// list gives 0 experience.
			string[] ards = this.explode(",", map.exp);
			int expp = 0;
			if (_level < 1)
			{
				_level = 1;
			}
			if (ards.Length > _level - 1)
			{
				expp = this.intval(ards[_level - 1]);
			}
			//增加VIP经验
			int vip = this.intval(PLAYER_INFO["vip"]);
			VIPVO vipVo = EquipManager.Instance.GetVIPVO(vip);
			int vipexps = 0;
			if (vipVo != null)
			{
				// The VIP bonus is a percentage rounded up. For example, 150 experience with a VIP
				// exp of 10 adds ceil(15.0) = 15, for a total of 165.
				vipexps = Mathf.CeilToInt(expp * (vipVo.exp / 100.0f));
				expp += vipexps; //补偿附件玩家经验
			}
			//增加金币和钻石
			int getgolds = this.intval(Pexp + exp_drops);
			PLAYER_INFO["gold"] = this.intval(PLAYER_INFO["gold"]) + getgolds;
			PLAYER_INFO["cash"] = this.intval(PLAYER_INFO["cash"]) + cash_drop;

			RETURN_DATA["old_level"] = PLAYER_INFO["level"];
			RETURN_DATA["new_level"] = PLAYER_INFO["level"];
			RETURN_DATA["old_energy"] = 0;
			RETURN_DATA["new_energy"] = 0;

			// Experience and level-up apply only outside the limited city. Inside it, the reply
			// keeps old and new level equal and energy at 0, although expp is still reported.
			if (_cityId != this.intval(C("LIMIT_FUBEN_CITYID")))
			{
				RETURN_DATA["old_level"] = PLAYER_INFO["level"];
				RETURN_DATA["old_energy"] = PLAYER_INFO["energy"];
				PLAYER_INFO["exp"] = this.intval(PLAYER_INFO["exp"]) + expp;
				CheckPlayerLevelUp(PLAYER_INFO);
				RETURN_DATA["new_level"] = PLAYER_LEVEL;
				RETURN_DATA["new_energy"] = this.intval(PLAYER_INFO["energy"]) - PLAYER_RAND_NUM;
			}
			M("player").Save();

			//给掉落奖励
			List<int> mailarr = new List<int>();
			List<JsonData> skilllevel = new List<JsonData>();
			List<JsonData> otherlist = new List<JsonData>();
			MData gotGoods = new MData();
			JsonData goods;
			//通关掉落
			int drop_ido = this.intval(drops["drop_id"]);
			drops.Clear();
			if (_level == 2)
			{
				drop_ido = map.dropid1;
			}
			else if (_level == 3)
			{
				drop_ido = map.dropid2;
			}
			//红包日活动
			if (GiftManager.Instance.ShowSQHuoDong())
			{
				JsonData hbinsert = new JsonData();
				hbinsert["id"] = _mapId;
				JsonData hbinfo = M("player_huodong_xz").where(hbinsert).find();
				if (hbinfo == null && UnityEngine.Random.Range(1, 100) < 70)
				{
					this.array_push(droptask, "20012|1");
					M("player_huodong_xz").Add(hbinsert);
					M("player_huodong_xz").Save();
				}
			}

			// Each queued goods_id|num entry is split two ways. A non-material good is rolled nums
			// times against the type 6 entries for that goods in package drop_ido: first a star
			// entry by probability, then a skill by the skillpro weights. A material goes to
			// otherlist unchanged. moeny_sqrt totals the non-material count for the backpack
			// check.
			foreach (string drop in droptask)
			{
				string[] @goinfo = this.explode("|", drop);
				int goods_id = this.intval(@goinfo[0]);
				int nums = this.intval(@goinfo[1]);
				GoodsBasic basicgood = GoodsListManage.Instance.getBasicGood(goods_id);
				if (empty(basicgood))
				{
					continue;
				}
				int goods_type = basicgood.type;
				int goods_subtype = basicgood.subtype;
				if (!CheckIsMaterial(goods_type, goods_subtype))
				{
					moeny_sqrt += this.intval(nums);
					DropVO dropvo2 = DropManager.Instance.GetDropVOById(drop_ido);
					List<ItemVO> items_list = new List<ItemVO>();
					foreach (ItemVO itemvo in dropvo2.items)
					{
						if (itemvo.type == 6 && itemvo.goods_id == goods_id)
						{
							items_list.Add(itemvo);
						}
					}
					for (int i = 0; i < nums; i++)
					{
						int lv_index = this.GetDropIndex(items_list);
						// If the package has no matching entries, the roll is skipped and that
						// good yields nothing.
						if (items_list == null || items_list.Count <= 0)
						{
							continue;
						}
						if (lv_index >= items_list.Count)
						{
							lv_index = 0;
						}
						ItemVO itemvo = items_list[lv_index];
						int star = itemvo.star;
						string[] skillpro = this.explode(",", itemvo.skillpro);
						string[] skillid = this.explode(",", itemvo.skill);
						// skillpro and skill are parallel comma lists. An index past the end of
						// the skill list leaves skillId at 0; for example, weights "50,50" with
						// skills "11" picking index 1 gives 0.
						lv_index = this.get_rand(skillpro);
						int skillId = 0;
						if (lv_index < skillid.Length)
						{
							skillId = this.intval(skillid[lv_index]);
						}
						JsonData skillinfo = new JsonData();
						skillinfo["goods_id"] = goods_id;
						skillinfo["star"] = star;
						skillinfo["skillid"] = skillId;
						this.array_push(skilllevel, skillinfo);
					}
				}
				else
				{
					goods = new JsonData();
					goods["goods_id"] = goods_id;
					goods["num"] = nums;
					this.array_push(otherlist, goods);
				}
			}
			List<int> giveids = new List<int>();
			List<int> skills = new List<int>();
			// If the backpack cannot hold moeny_sqrt items, every rolled non-material good goes to
			// system mail along with its skill id. Otherwise each is given directly, and a
			// positive skill id first creates a player skill whose id is attached to the goods.
			// Materials always go to the backpack.
			if (!CheckPlayerBackPack(moeny_sqrt))
			{
				foreach (JsonData sking in skilllevel)
				{
					int maiid = this.PushGoodsInMail(this.intval(C("MAIL_TYPE_SYS")), L("SYS_MAIL_TITLE_1"), L("SYS_MAIL_CONTENT_1"), sking["goods_id"] + "|" + sking["star"], 1, sking["skillid"].ToString(), string.Empty);
					this.array_push(mailarr, maiid);
					RETURN_DATA["info"] = L("BACKPACK_IS_FULL_PUT_IN_MAIL");
				}
			}
			else
			{
				string skillsing = string.Empty;
				foreach (JsonData sking in skilllevel)
				{
					int skillid = this.intval(sking["skillid"]);
					int psid = 0;

					//随机技能升一级
					if (skillid > 0)
					{
						psid = this.addPlayerSkill(PLAYER_ID, skillid, 1, 0);
						this.array_push(skills, psid);
					}
					skillsing = skillsing + ',' + skillid;
					//加入物品队列
					int getid = this.give_goods(sking["goods_id"] + "|" + sking["star"], C("IN_BACKPACK"), 1, psid);
					this.array_push(giveids, getid);

					//添加领取物品到列表
					goods = new JsonData();
					goods["goods_id"] = getid;
					goods["num"] = 1;
					gotGoods.Add(goods);
				}
				
			}
			foreach (JsonData go in otherlist)
			{
				int id = this.give_goods(go["goods_id"].ToString(), C("IN_BACKPACK"), this.intval(go["num"]));
				this.array_push(giveids, id);
				//添加领取物品到列表
				goods = new JsonData();
				goods["goods_id"] = id;
				goods["num"] = this.intval(go["num"]);
				gotGoods.Add(goods);
			}

			// The skill table is saved only when at least one skill was created.
			if (skills.Count > 0)
			{
				M("skill").Save();
			}
			RETURN_DATA["player_map"] = GetPlayerMap();
			RETURN_DATA["exp"] = expp;
			RETURN_DATA["vipexp"] = vipexps;
			RETURN_DATA["gold"] = getgolds;
			RETURN_DATA["cash"] = cash_drop;
			RETURN_DATA["score"] = _score;
			RETURN_DATA["star"] = _star;
			RETURN_DATA["level"] = _level;
			RETURN_DATA["goods"] = getPlayerGoodsList(giveids);
			RETURN_DATA["gotGoods"] = gotGoods;
			if (mailarr.Count > 0)
			{
				RETURN_DATA["mail"] = getListByIds("mail", "id", mailarr);
			}
			if (skills.Count > 0)
			{
				RETURN_DATA["skills"] = getPlayerSkillList(skills);
			}
			//做任务检查
			string killnum = _monster_num.ToString();
			string cidinfo = _cityId + "|" + _level;
			if (IsNextCity)
			{
				string[] chk = {
					"goods",
					"guanka",
					"wanmeitongguan",
					"kill|" + killnum,
					"wanchengquyu|" + cidinfo
				};
				RETURN_DATA["task"] = CheckTask(chk);
			}
			else
			{
				string[] chk = {
					"goods",
					"guanka",
					"wanmeitongguan",
					"kill|" + killnum
				};
				RETURN_DATA["task"] = CheckTask(chk);
			}

			// Saving the cleared record ends the run, so these stored drops cannot be matched
			// again.
			drops.Clear();
			drops.Save();
			M("player").Save();
			SendPlayerInfo();
			// gotGoods is rebuilt for the log using goods ids, while the reply used the granted
			// row ids.
			gotGoods.Clear();
			foreach (JsonData sking in skilllevel)
			{
				goods = new JsonData();
				goods["goods_id"] = sking["goods_id"];
				goods["num"] = 1;
				gotGoods.Add(goods);
			}
			foreach (JsonData go in otherlist)
			{
				goods = new JsonData();
				goods["goods_id"] = go["goods_id"];
				goods["num"] = this.intval(go["num"]);
				gotGoods.Add(goods);
			}

			this.SaveLog("ATCION_SUBMIT_FILGHT", map.name + ":星级:" + _star + ",得分:" + _score + ",金币:" + getgolds + ",钻石:" + cash_drop + ",等级:" + RETURN_DATA["old_level"] + "->" + RETURN_DATA["new_level"], gotGoods);
		}

		private int GetDropIndex(List<ItemVO> base_drop_list)
		{
			// Picks an index by the items' probability weights; the index refers to
			// base_drop_list.
			List<int> droplist = new List<int>();
			foreach (ItemVO itm in base_drop_list)
			{
				this.array_push(droplist, itm.probability);
			}
			return this.get_rand(droplist);
		}

		/**
		 * 城市副本开放
		 * @param city_id
		 * @return 
		 * */
		private bool openNewCity(int city_id)
		{
			// If the city has no rows yet, it adds one row per map with the first map's status_1
			// set to 1 and returns true; the rows are saved by the caller. If rows exist, the
			// lowest map_id row has status_1 raised to 1 when below, and the method returns false.
			// A city missing from MapManager also returns false.
			MData pool = M("player_map");
			JsonData data = new JsonData();
			data["city_id"] = city_id;
			MData info = pool.where(data).select();
			if (info.Count < 1)
			{
				int i = 0;
				CityVO cityvo = MapManager.Instance.GetCityVOById(city_id);
				if (cityvo == null)
				{
					return false;
				}
				foreach (MapVO mapvo in cityvo.maps)
				{
					JsonData item = new JsonData();
					item["player_id"] = PLAYER_ID;
					item["city_id"] = cityvo.id;
					item["map_id"] = mapvo.id;
					item["openday"] = mapvo.openday;
					item["start_date"] = 0;
					item["end_date"] = 0;
					item["score"] = 0;
					item["star_1"] = 0;
					item["star_3"] = 0;
					item["star_2"] = 0;
					item["level"] = 1;
					item["status_1"] = 0;
					item["status_2"] = 0;
					item["status_3"] = 0;
					item["level"] = 0;
					//默认打开地图开始界面
					if (i == 0)
					{
						item["status_1"] = 1;
					}
					i++;
					pool.AddData(item);
				}
				return true;
			}
			if (this.intval(info.order("map_id")[0]["status_1"]) < 1)
			{
				info.order("map_id")[0]["status_1"] = 1;
			}
			return false;
		}

		/**
		 * 领取额外掉落物品
		 * 
		 * */
		public void GetTDrop(CCMD30005 cCMD30005)
		{
			// Claims a stored bundle by its code after the payment check. A true result from
			// CheckTotalPay stops the claim, and CheckOpenVip runs with the same price.
			// float.Parse throws on a price that is not a number, before any state changes.
			string poolcode = cCMD30005.code;
			
			//检查充值
			if (CheckTotalPay(float.Parse(cCMD30005.price)))
			{
				return;
			}
			CheckOpenVip(float.Parse(cCMD30005.price));

			JsonData data = new JsonData();
			data["id"] = poolcode;
			List<int> mailarr = new List<int>();

			JsonData pool = this.M("player_fuben2").where(data).find();
			if (empty(pool))
			{
				return;
			}
			((System.Collections.IList)M("player_fuben2")).Remove(pool);
			M("player_fuben2").Save();
			int sDropId = this.intval(pool["drop_id"]);
			string[] partarr = this.explode("|", pool["items_id"].ToString());
			int exp_drops = 0;
			int cash_drop = 0;
			List<string> droptask = new List<string>();
			JsonData gotGoods = new JsonData();
			DropVO dropvo2 = DropManager.Instance.GetDropVOById(sDropId);
			// Each part id is looked up in the bundle's package. Type 1 adds gold (listed as goods
			// id 1), type 7 adds cash (listed as goods id 2), and type 6 queues goods_id|star|num.
			foreach (string partId in partarr)
			{
				ItemVO itemvo = dropvo2.GetItemById(this.intval(partId));
				if (itemvo == null)
				{
					continue;
				}
				int type = itemvo.type;
				if (type == 1)
				{
					exp_drops += itemvo.num;
					JsonData goods = new JsonData();
					goods["goods_id"] = 1;
					goods["num"] = itemvo.num;
					gotGoods.Add(goods);
				}
				else if (type == 7)
				{
					cash_drop += itemvo.num;
					JsonData goods = new JsonData();
					goods["goods_id"] = 2;
					goods["num"] = itemvo.num;
					gotGoods.Add(goods);
				}
				else if (type == 6)
				{
					this.array_push(droptask, itemvo.goods_id + "|" + itemvo.star + "|" + itemvo.num);
					JsonData goods = new JsonData();
					goods["goods_id"] = itemvo.goods_id;
					goods["num"] = itemvo.num;
					gotGoods.Add(goods);
				}
			}

			List<int> gotallid = new List<int>();
			var otherpool = new MData();
			foreach (string others in droptask)
			{
				string[] go = explode("|", others);
				int goods_id = this.intval(go[0]);
				int goods_star = this.intval(go[1]);
				int num = this.intval(go[2]);
				GoodsBasic goodsbasic = GoodsListManage.Instance.getBasicGood(goods_id);
				if (!empty(goodsbasic))
				{
					int type = goodsbasic.type;
					int subtype = goodsbasic.subtype;
					// Materials are collected here and given after the loop. Other goods need
					// backpack room for num items, or they go to mail.
					if (CheckIsMaterial(type, subtype))
					{
						JsonData infos = new JsonData();

						infos["goods_id"] = goods_id;
						infos["num"] = num;
						otherpool.Add(infos);
					}
					else
					{
						//检查是否邮寄附件
						if (!CheckPlayerBackPack(this.intval(num)))
						{
							int maiid = this.PushGoodsInMail(this.intval(C("MAIL_TYPE_SYS")), L("SYS_MAIL_TITLE_1"), L("SYS_MAIL_CONTENT_1"), goods_id + "|" + goods_star, num, string.Empty, string.Empty);
							this.array_push(mailarr, maiid);
							RETURN_DATA["info"] = L("BACKPACK_IS_FULL_PUT_IN_MAIL");
						}
						else
						{

							GoodsBasic goodsbasic2 = GoodsListManage.Instance.getBasicGood(goods_id);
							int getid = 0;
							// A good of basic type 1 is handled as a single item. If the player
							// already owns one, its star is set to the dropped star instead of
							// giving a new copy. Then each part from the command is given at star
							// 3, fitted into holes 0, 1, 2 and so on through GoodsModel, and the
							// item is optionally equipped.
							if (goodsbasic2.type != 1)
							{
								getid = this.give_goods(goods_id + "|" + goods_star, C("IN_BACKPACK"), num);
							}
							else
							{
								JsonData playerGoods = GetPlayerGoodsByGoodsId(goods_id);
								if (playerGoods == null)
								{
									getid = this.give_goods(goods_id + "|" + goods_star, C("IN_BACKPACK"), 1);
								}
								else
								{
									playerGoods["star"] = goods_star;
									getid = this.intval(playerGoods["id"]);
									M("goods").Save();
								}
								//放入部件列表
								List<int> partList = new List<int>();
								int assIdIndex = 0;
								for (int i = 0; i < cCMD30005.partList.Count; i++)
								{
									assIdIndex = this.give_goods(cCMD30005.partList[i] + "|" + 3, C("IN_BACKPACK"), 1, 0);
									partList.Add(assIdIndex);
									gotallid.Add(assIdIndex);
								}
								//部件镶嵌
								GoodsModel goodsModel = new GoodsModel();
								int index = 0;
								foreach (int ass in partList)
								{
									CCMD15301 cd = new CCMD15301();
									cd.gid = getid;
									cd.pid = ass;
									cd.hole_num = index;
									goodsModel.OnPartWeapon(cd);
									index++;
								}
								//装备
								if (cCMD30005.isEquip)
								{
									CCMD15030 pokeData = new CCMD15030();
									pokeData.gid = getid;
									goodsModel.EquipGoods(pokeData);
									// The id GoodsModel reports as oldId after equipping is also
									// added to the reply list.
									this.array_push<int>(gotallid, this.intval(goodsModel.RETURN_DATA["oldId"]));
								}
							}
							this.array_push(gotallid, getid);
						}
					}

				}
			}

			for (int i = 0; i < otherpool.Count; i++)
			{
				JsonData other = otherpool[i];
				int mdId = this.give_goods(other["goods_id"].ToString(), C("IN_BACKPACK"), this.intval(other["num"]));
				this.array_push(gotallid, mdId);
			}
			// The type 1 totals go to gold and the type 7 totals go to cash.
			int add_money = exp_drops;
			PLAYER_INFO["gold"] = this.intval(PLAYER_INFO["gold"]) + add_money;
			PLAYER_INFO["cash"] = this.intval(PLAYER_INFO["cash"]) + cash_drop;
			M("player").Save();
			RETURN_DATA["goods"] = getPlayerGoodsList(gotallid);
			RETURN_DATA["gotGoods"] = gotGoods;
			SendPlayerInfo();
		}


		/**
		 * 购买礼包
		 * */
		private void BuyLiBao(CCMD30007 data)
		{
			// Buys a gift pack after the same payment check as GetTDrop. An unknown id, or a true
			// result from CheckTotalPay, returns with no reply data.
			LiBaoVO libao = BrateLix.Scene.Shop.ShopManager.Instance.GetLiBaoVO(data.id);
			if (libao == null || CheckTotalPay(libao.price))
			{
				return;
			}
			CheckOpenVip(libao.price);
			JsonData gotGoods = new JsonData();
			List<int> gotallid = new List<int>();
			// Each entry is goods_id|num with an optional third field for the star (default 0).
			// Gold and cash ids add to PLAYER_INFO directly; anything else is given as goods, so
			// "301|2|4" gives two of item 301 at star 4.
			foreach (string goods in explode(",", libao.goods))
			{
				string[] info = explode("|", goods);
				int goods_id = intval(info[0]);
				int num = intval(info[1]);
				if (info[0] == C("GOODS_GOLD") || info[0] == C("GOODS_CASH"))
				{
					string key = info[0] == C("GOODS_GOLD") ? "gold" : "cash";
					PLAYER_INFO[key] = intval(PLAYER_INFO[key]) + num;
				}
				else
				{
					gotallid.Add(give_goods(goods_id + "|" + (info.Length > 2 ? info[2] : "0"), C("IN_BACKPACK"), num));
				}
				JsonData got = new JsonData();
				got["goods_id"] = goods_id;
				got["num"] = num;
				gotGoods.Add(got);
			}
			M("player").Save();
			RETURN_DATA["goods"] = getPlayerGoodsList(gotallid);
			RETURN_DATA["gotGoods"] = gotGoods;
			SendPlayerInfo();
		}

		public void OnPlayerReLife()
		{
			// Only reports the revive cost; it neither charges the player nor changes
			// relive_times.
			RETURN_DATA["revivecost"] = this.intval(C("RELIVE_TIMES_BASE_COST"));
			SendPlayerInfo();
		}

		public void GetTuJIanAward(CCMD30004 data)
		{
			// Collects cash for each star from 1 to 5 of the goods whose collection row has status
			// 1, marking each of those rows status 2. With none claimable, nothing is granted, but
			// the tables are still saved and the rows returned.
			int goods_id = data.goods_id;
			MData goods = new MData();
			//检查道具碎片
			int cashs = 0;
			JsonData where = new JsonData();
			for (int star = 1; star < 6; star++)
			{
				where["goods_id"] = goods_id;
				where["star"] = star;
				where["status"] = 1;
				JsonData checks = M("player_tujian").where(where).find();
				if (checks != null)
				{
					TuJianVO tujian = GoodsListManage.Instance.GetTuJianVO(goods_id + "_" + star);
					cashs += tujian.cash;
					checks["status"] = 2;
				}
			}
			if (cashs > 0)
			{
				PLAYER_INFO["cash"] = this.intval(PLAYER_INFO["cash"]) + cashs;
				JsonData info = new JsonData();
				info["goods_id"] = C("GOODS_CASH");
				info["num"] = cashs;
				goods.Add(info);
			}
			M("player").Save();
			M("player_tujian").Save();
			where.Clear();
			where["goods_id"] = goods_id;
			RETURN_DATA["tujian"] = M("player_tujian").where(where).select();
			RETURN_DATA["gotGoods"] = goods;
			SendPlayerInfo();
			SaveLog("ATCION_TUJIAN_AWARD", goods);
		}

		#region 挑战副本
		public void MakeChallengeDrop()
		{
			// Challenge runs always use city 0 map 602 with its base dropid, whatever the
			// difficulty. The returned lists match those from EnterScene.
			int city_id = 0;
			int map_id = 602;
			MapVO MapVO = MapManager.Instance.GeMapVOById(city_id, map_id);
			JsonData pool = GetDropPool(city_id, map_id, MapVO.GetMonsterNum(), MapVO.dropid);
			RETURN_DATA["drop"] = pool["drop"];
			RETURN_DATA["tdrop"] = pool["tdrop"];
			RETURN_DATA["odrop"] = pool["odrop"];
		}

		public void SubmitChallengeDrop(string goods_str)
		{
			// Matches the client's ids against player_fuben the same way OnSubmitFligthResult
			// does, but only type 1 items count, and they are all added as gold. No map progress,
			// experience or goods are granted, and the run record is cleared.
			List<int> drop_list = new List<int>();
			string[] webdroparrr = this.explode("|", goods_str);
			foreach (string webdro in webdroparrr)
			{
				drop_list.Add(this.intval(webdro));
			}

			var drops = M("player_fuben");
			if (empty(drops))
			{
				return;
			}

			List<int> pooldrops = new List<int>();
			string[] drops_arr = this.explode("|", drops["drop"]);
			foreach (int sqrt in drop_list)
			{
				if (this.in_array(sqrt, drops_arr))
				{
					this.array_push(pooldrops, sqrt);
				}
			}
			int drop_id = this.intval(drops["drop_id"]);
			DropVO dropvo = DropManager.Instance.GetDropVOById(drop_id);
			int exp_drops = 0;
			foreach (int drop in pooldrops)
			{
				ItemVO itemvo = dropvo.GetItemById(drop);
				if (itemvo != null && itemvo.type == 1)
				{
					exp_drops += itemvo.num;
				}

			}
			drops.Clear();
			drops.Save();
			PLAYER_INFO["gold"] = this.intval(PLAYER_INFO["gold"]) + exp_drops;

			M("player").Save();
			SendPlayerInfo();
			RETURN_DATA["gold"] = exp_drops;
		}
		#endregion
	}
}
