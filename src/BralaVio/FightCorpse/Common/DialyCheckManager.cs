/*
 * Holds the daily check-in reward list read from dialycheck.txt and answers questions about this
 * month: the current month, how many check-in rows the local database has for it, and whether the
 * check-in window should show, which DialyCtrl decides.
 */
using System;
using System.Collections.Generic;
using BrateLix.Local;
using BrateLix.Scene.DialyCheck;
using LitJson;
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

        public int month
        {
            get
            {
                // Month of the device's current date, from 1 to 12.
                return DateTime.Today.Month;
            }
        }

        // The days of this month checked in, as the local server keeps them.
        public int totalDay
        {
            get
            {
                int days = 0;
                foreach (JsonData row in new BaseModle().M("player_dialy"))
                {
                    // Counts rows whose date text begins with the current year and month in
                    // yyyy-MM form, so rows from other months or in another date format are not
                    // counted.
                    if (row["date"].ToString().StartsWith(DateTime.Today.ToString("yyyy-MM")))
                    {
                        days++;
                    }
                }
                return days;
            }
        }
        public List<DialyCheckVO> dialyCheckList = new List<DialyCheckVO>();

        public bool CheckShowDialyCheckWin()
        {
            return DialyCtrl.Instance.canDialy;
        }

        public void InitData()
        {
            // Replaces the whole list on each call; anyone holding the old list keeps the old
            // entries.
            dialyCheckList = ConfigDataManager.Instance.LoadFileToList<DialyCheckVO>("dialycheck.txt");
        }
    }
}
