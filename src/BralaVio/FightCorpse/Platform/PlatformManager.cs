/*
 * Forwards login, user switching and user queries to one platform object, and does nothing or
 * returns an empty string while that object is null. A single instance is created eagerly and
 * reached through Instance. Code that needs SDK login results subscribes with AddSDKLogin, and
 * RunSDKLogin calls every subscriber with the outcome.
 */
using UnityEngine;
using SDK;

namespace BralaVio.FightCorpse.Platform
{
    public class PlatformManager
    {

        private PlatformBase _platfirm;


        private static readonly PlatformManager _instance = new PlatformManager();
        public static PlatformManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public void Add(GameObject obj)
        {
        }

        public void LoginOffLine()
        {
            if (_platfirm == null)
            {
                return;
            }
            _platfirm.LoginOffLine();

        }


        public void LoginOnLine()
        {
            if (_platfirm == null)
            {
                return;
            }
            _platfirm.LoginOnLine();
        }

        public void ChangeUser()
        {
            if (_platfirm == null)
            {
                return;
            }
            _platfirm.ChangeUser();
        }

        public string GetUserID()
        {
            if (_platfirm == null)
            {
                return string.Empty;
            }
            return _platfirm.Id;
        }

        public string GetUserName()
        {
            if (_platfirm == null)
            {
                return string.Empty;
            }
            return _platfirm.Name;
        }

        public delegate void SDKLoginDLG(bool islogin);
        SDKLoginDLG _loginDLG;
        /// <summary>
        /// Null handlers are ignored; adding the same handler twice makes it run twice per
        /// RunSDKLogin until it has been removed twice.
        /// </summary>
        public void AddSDKLogin(SDKLoginDLG fun)
        {
            if (fun != null)
            {
                _loginDLG += fun;
            }
        }
        public void RemoveSDKLogin(SDKLoginDLG fun)
        {
            if (fun != null)
            {
                _loginDLG -= fun;
            }
        }


        public void RunSDKLogin(bool islogin)
        {
            // With no subscribers the call does nothing.
            if (_loginDLG != null)
            {
                _loginDLG(islogin);
            }
        }

    }
}
