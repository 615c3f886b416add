/*
 * Keeps one-time flags in PlayerPrefs: first login, first game open, the beginner pack purchase
 * and the fighters bought, by career. Each Save method writes 1 and flushes with PlayerPrefs.Save,
 * and each read compares the stored int, which is 0 when the key was never set.
 */
using UnityEngine;
using BrateLix.Scene.Characters;

namespace BralaVio.FightCorpse.Common
{
    public class GamePrefsManager
    {
        private const string FIRST_LOGIN = "FIRST_LOGIN";
        private const string OPEN_GAME = "OPEN_GAME";
        private const string BUY_XINSHOU = "BUY_XINSHOU";
        /// <summary>
        /// Prefix only; the career number is appended to make one key per fighter.
        /// </summary>
        private const string BUY_ROLE = "BUY_ROLE_";

        private static readonly GamePrefsManager _instance = new GamePrefsManager();

        public static GamePrefsManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public bool isFirstLogin
        {
            // True until SaveFirstLogin has run, since a missing key reads as 0.
            get { return PlayerPrefs.GetInt(FIRST_LOGIN) == 0; }
        }

        public void SaveFirstLogin()
        {
            PlayerPrefs.SetInt(FIRST_LOGIN, 1);
            PlayerPrefs.Save();
        }

        public bool isOpenGame
        {
            get { return PlayerPrefs.GetInt(OPEN_GAME) == 0; }
        }

        public void SaveOpenGame()
        {
            PlayerPrefs.SetInt(OPEN_GAME, 1);
            PlayerPrefs.Save();
        }

        public bool isBuyXinShou
        {
            // The opposite sense to the two flags above: true only after SaveXinShou.
            get { return PlayerPrefs.GetInt(BUY_XINSHOU) == 1; }
        }

        public void SaveXinShou()
        {
            PlayerPrefs.SetInt(BUY_XINSHOU, 1);
            PlayerPrefs.Save();
        }

        public bool isBuyRole(int career)
        {
            // Career 1 and the player's current career count as owned with no stored key; any
            // other career needs the key BUY_ROLE_ plus its number, as in BUY_ROLE_3, set to 1.
            return career == 1 || career == RoleManager.Instance.roleBaseInfo.career || PlayerPrefs.GetInt(BUY_ROLE + career) == 1;
        }

        public void SaveBuyRole(int career)
        {
            PlayerPrefs.SetInt(BUY_ROLE + career, 1);
            PlayerPrefs.Save();
        }
    }
}
