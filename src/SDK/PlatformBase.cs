/*
 * Base Unity component for platform SDK adapters: every social, login and sharing hook is a
 * virtual no-op, so calling one on the base does nothing and a platform-specific subclass supplies
 * the behavior by overriding it.
 */
namespace SDK
{
    using UnityEngine;

    public class PlatformBase : MonoBehaviour
    {
        /// <summary>
        /// Only subclasses can assign the id and name; both start empty and the public Id and Name
        /// properties only read them.
        /// </summary>
        protected string _id = string.Empty;
        protected string _name = string.Empty;

        public virtual void AntiAddictionQuery()
        {
        }

        public virtual void BBS()
        {
        }

        public virtual void ChangeUser()
        {
        }

        public virtual void DisplayGameFriendRank(bool isLandScape)
        {
        }

        public virtual void GetContactContent(bool isLandScape, string start, string count)
        {
        }

        public virtual void GetFirendTop(string start, string count, string topNID, string orderby)
        {
        }

        public virtual void InviteFriend(string strNick, string strPhone, string strQid, string strSMS, bool isLandScape)
        {
        }

        public virtual void InviteFriendSdk(string inviteMsg, bool isLandScape)
        {
        }

        /// <summary>
        /// Logout, LoginOffLine and LoginOnLine also do nothing here; a caller gets no callback or
        /// error from the base.
        /// </summary>
        public virtual void Logout()
        {
        }

        public virtual void LoginOffLine()
        {
        }

        public virtual void LoginOnLine()
        {
        }

        public virtual void Quit()
        {
        }

        public virtual void Realnamereg(bool isLandScape)
        {
        }

        public virtual void ShareGame(string title, string desc, string picture, string icon, string uibg, bool isLandScape)
        {
        }

        public virtual void ShowUserInfo(string qId)
        {
        }

        public virtual void UpLoadScore(string socre, string topnid)
        {
        }

        /// <summary>
        /// Returns string.Empty, not null, until a subclass sets _id.
        /// </summary>
        public string Id
        {
            get
            {
                return this._id;
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
        }
    }
}
