/*
 * Keeps the goods config tables and the player's current items. InitData fills GoodsBasicDic from
 * goods.txt and TuJianDic from tujian.txt. ResetGoodsList rebuilds GoodsList and its equipped and
 * backpack subsets from the rows m.M("goods") yields; NetManager calls it after each command that
 * runs without throwing, and RoleManager calls it after a player reset. Lookups return null when
 * nothing matches, while GoodsNumByGoodsId reads the rows afresh instead of using the lists.
 */
using System;
using System.Collections.Generic;
using LitJson;
using BrateLix.Local;
using BrateLix.Scene.VO.BackPack;
using BrateLix.Scene.VO.TuJian;
using Welrinex.GameBase.SDK;

namespace BrateLix.Scene.BackPack
{
    public class GoodsListManage
    {
        private static readonly GoodsListManage _instance = new GoodsListManage();

        public static GoodsListManage Instance
        {
            get
            {
                return GoodsListManage._instance;
            }
        }

        public Dictionary<int, GoodsBasic> GoodsBasicDic = new Dictionary<int, GoodsBasic>();
        /// <summary>
        /// Keyed by row id, not goods_id, so finding an item by goods_id takes a scan, as
        /// getOneTypeGoods does.
        /// </summary>
        public Dictionary<int, GoodsInfo> GoodsList = new Dictionary<int, GoodsInfo>();
        public Dictionary<int, GoodsInfo> CurEquipGoodsList = new Dictionary<int, GoodsInfo>();
        public Dictionary<int, GoodsInfo> BackPackGoodsList = new Dictionary<int, GoodsInfo>();
        public Dictionary<string, TuJianVO> TuJianDic = new Dictionary<string, TuJianVO>();

        public GoodsBasic getBasicGood(int goodsId)
        {
            GoodsBasic vo;
            GoodsBasicDic.TryGetValue(goodsId, out vo);
            return vo;
        }

        /// <summary>
        /// Returns the first item with this goods_id in enumeration order, whatever its star, or
        /// null if there is none.
        /// </summary>
        public GoodsInfo getOneTypeGoods(int goodsId)
        {
            foreach (GoodsInfo info in GoodsList.Values)
            {
                if (info.goods_id == goodsId)
                {
                    return info;
                }
            }
            return null;
        }

        public GoodsInfo getOneTypeGoodsAndStar(int goodsId, int star)
        {
            foreach (GoodsInfo info in GoodsList.Values)
            {
                if (info.goods_id == goodsId && info.star == star)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// goodsId must be in GoodsBasicDic, since basic is used unchecked; the result has only
        /// goods_id, type and name set, with no row id.
        /// </summary>
        public GoodsInfo MakeGoodsInfoByTypeId(int goodsId)
        {
            GoodsBasic basic = getBasicGood(goodsId);
            GoodsInfo info = new GoodsInfo();
            info.goods_id = goodsId;
            info.type = basic.type;
            info.name = basic.goods_name;
            return info;
        }

        public GoodsInfo getGoodsInfo(int id)
        {
            GoodsInfo vo;
            GoodsList.TryGetValue(id, out vo);
            return vo;
        }

        /// <summary>
        /// Sums num over every goods row with this goods_id, whatever its location, and returns 0
        /// when there is none; two rows of 3 and 4 give 7.
        /// </summary>
        public int GoodsNumByGoodsId(int goodsId)
        {
            BaseModle m = new BaseModle();
            int num = 0;
            JsonData cond = new JsonData();
            cond["goods_id"] = goodsId;
            JsonData rows = m.M("goods").where(cond);
            for (int i = 0; i < rows.Count; i++)
            {
                num += m.intval(rows[i]["num"]);
            }
            return num;
        }

        public TuJianVO GetTuJianVO(string key)
        {
            TuJianVO vo;
            TuJianDic.TryGetValue(key, out vo);
            return vo;
        }

        public void InitData()
        {
            foreach (GoodsBasic vo in ConfigDataManager.Instance.LoadFileToList<GoodsBasic>("goods.txt"))
            {
                GoodsBasicDic[vo.id] = vo;
            }
            foreach (TuJianVO vo in ConfigDataManager.Instance.LoadFileToList<TuJianVO>("tujian.txt"))
            {
                // The key joins goods_id and star with '_', so goods 1001 at star 2 is "1001_2",
                // the form GetTuJianVO expects; a later row with the same pair replaces an earlier
                // one.
                TuJianDic[vo.goods_id + "_" + vo.star] = vo;
            }
        }

        public void ResetGoodsList()
        {
            // All three lists are emptied first, so items gone from the rows vanish from the
            // lists.
            GoodsList.Clear();
            CurEquipGoodsList.Clear();
            BackPackGoodsList.Clear();
            BaseModle m = new BaseModle();
            JsonData rows = m.M("goods");
            for (int i = 0; i < rows.Count; i++)
            {
                GoodsInfo info = new GoodsInfo();
                info.id = m.intval(rows[i]["id"]);
                info.goods_id = m.intval(rows[i]["goods_id"]);
                info.type = m.intval(rows[i]["type"]);
                info.star = m.intval(rows[i]["star"]);
                info.level = m.intval(rows[i]["level"]);
                info.stren_num = info.level;
                info.num = m.intval(rows[i]["num"]);
                info.location = m.intval(rows[i]["location"]);
                GoodsBasic basic = getBasicGood(info.goods_id);
                // A goods_id missing from config gets an empty name instead of failing, unlike in
                // MakeGoodsInfoByTypeId.
                info.name = basic == null ? string.Empty : basic.goods_name;
                GoodsList[info.id] = info;
                // location is compared as text with m.C(...); an item in neither place stays only
                // in GoodsList.
                if (info.location.ToString() == m.C("IN_EQUIP"))
                {
                    CurEquipGoodsList[info.id] = info;
                }
                else if (info.location.ToString() == m.C("IN_BACKPACK"))
                {
                    BackPackGoodsList[info.id] = info;
                }
            }
        }
    }
}
