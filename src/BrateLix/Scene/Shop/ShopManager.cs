/*
 * Loads gift-pack rows from libao.txt into LiBaoDic, keyed by id, when InitData runs. ShowLiBaoWin
 * opens the named window on the current scene and hands it the row for the given id.
 */
using System.Collections.Generic;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.VO.LiBao;
using Welrinex.GameBase.SDK;

namespace BrateLix.Scene.Shop
{
    public class ShopManager
    {
        private static readonly ShopManager _instance = new ShopManager();

        public static ShopManager Instance
        {
            get
            {
                return ShopManager._instance;
            }
        }

        public Dictionary<int, LiBaoVO> LiBaoDic = new Dictionary<int, LiBaoVO>();

        public void InitData()
        {
            ResetLiBao();
        }

        public LiBaoVO GetLiBaoVO(int id)
        {
            LiBaoVO vo;
            // An unknown id returns null, which ShowLiBaoWin passes on to SetData.
            LiBaoDic.TryGetValue(id, out vo);
            return vo;
        }

        public void ResetLiBao()
        {
            foreach (LiBaoVO vo in ConfigDataManager.Instance.LoadFileToList<LiBaoVO>("libao.txt"))
            {
                // A later row with the same id overwrites an earlier one, and a reload keeps
                // entries that are no longer in the file.
                LiBaoDic[vo.id] = vo;
            }
        }

        public LiBaoBaseWin ShowLiBaoWin(int id, string name)
        {
            // Needs SceneManager.CurrentSence to be set, which LoadSence does.
            LiBaoBaseWin win = SceneManager.Instance.CurrentSence.ShowWindow(name).GetComponent<LiBaoBaseWin>();
            win.SetData(GetLiBaoVO(id));
            return win;
        }
    }
}
