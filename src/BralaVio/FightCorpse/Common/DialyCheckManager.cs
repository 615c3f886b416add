using System.Collections.Generic;
using BrateLix.Scene.DialyCheck;
using Welrinex.GameBase.SDK;

namespace BralaVio.FightCorpse.Common
{
    public class DialyCheckManager
    {
        private static readonly DialyCheckManager _instance = new DialyCheckManager();

        public static DialyCheckManager Instance
        {
            get
            {
                return DialyCheckManager._instance;
            }
        }

        public int month;
        public int totalDay;
        public List<DialyCheckVO> dialyCheckList = new List<DialyCheckVO>();

        public bool CheckShowDialyCheckWin()
        {
            return DialyCtrl.Instance.canDialy;
        }

        public void InitData()
        {
            dialyCheckList = ConfigDataManager.Instance.LoadFileToList<DialyCheckVO>("dialycheck.txt");
        }
    }
}
