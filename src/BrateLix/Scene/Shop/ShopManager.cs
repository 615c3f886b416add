using System;
using System.Collections.Generic;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.VO.LiBao;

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
            throw new NotImplementedException("config data");
        }

        public LiBaoVO GetLiBaoVO(int id)
        {
            LiBaoVO vo;
            LiBaoDic.TryGetValue(id, out vo);
            return vo;
        }

        public void ResetLiBao()
        {
            throw new NotImplementedException("config data");
        }

        public LiBaoBaseWin ShowLiBaoWin(int id, string name)
        {
            LiBaoBaseWin win = SceneManager.Instance.CurrentSence.ShowWindow(name).GetComponent<LiBaoBaseWin>();
            win.SetData(GetLiBaoVO(id));
            return win;
        }
    }
}
