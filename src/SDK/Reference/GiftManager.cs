/*
 * Wraps a set of static calls into an Android Java controller class, giving the game remote
 * switches for gift, purchase, customer-service and level-tracking features. Each wrapper checks
 * Application.platform, opens a fresh AndroidJavaClass inside a using block so the JNI reference
 * is released, and makes one CallStatic; off Android it returns a hard-coded fallback instead.
 * Some wrappers swallow Java exceptions and fall back, while others let them propagate to the
 * caller. A separate gift flow parses three ids, subscribes to NetManager, sends command 30005 and
 * unsubscribes once the matching reply arrives.
 */
namespace SDK.Reference
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using BralaVio.FightCorpse.HUD.Windows;
    using BralaVio.FightCorpse.Main;
    using BrateLix.HUD;
    using BrateLix.Local;
    using BrateLix.Net;
    using BrateLix.Net.Command;
    using BrateLix.Scene;

    /// <summary>
    /// Shared through Instance; the two drop flags are the only mutable state the class keeps.
    /// </summary>
    public class GiftManager
    {
        /// <summary>
        /// These key names match the literals GCacheDrop, GCacheDropA, SCacheDrop and SCacheDropA
        /// use, so reads and writes hit the same PlayerPrefs entries.
        /// </summary>
        private const string CDROP = "C_DROP";
        private const string CDROPA = "C_DROPA";
        /// <summary>
        /// Both drop flags start true and are overwritten by IsDropGift and IsDropGiftA on every
        /// call.
        /// </summary>
        private bool _isDropGift = true;
        private bool _isDropGiftA = true;
        /// <summary>
        /// Built once by the static initializer, which the runtime runs only once, so no locking is
        /// needed.
        /// </summary>
        private static readonly GiftManager _instance = new GiftManager();
        public static GiftManager Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Without a try block, any exception thrown by the Java call reaches the caller; off
        /// Android the result is false.
        /// </summary>
        public bool GetBuyText()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<bool>("getBuyText", new object[0]);
                }
            }
            return false;
        }

        /// <summary>
        /// Java failures are caught and ignored, so a failed call on Android returns the same
        /// built-in fallback as other platforms.
        /// </summary>
        public string GetKeFuEmail()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    try
                    {
                        return class2.CallStatic<string>("getKeFuEmail", new object[0]);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return "100000000@mail.example";
        }

        /// <summary>
        /// Like GetKeFuEmail: a Java exception falls through to the fallback number instead of
        /// propagating.
        /// </summary>
        public string GetKeFuPhone()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    try
                    {
                        return class2.CallStatic<string>("getKeFuPhone", new object[0]);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return "4000000000";
        }

        /// <summary>
        /// Same swallow-and-fallback pattern as the other customer-service getters.
        /// </summary>
        public string GetKeFuQQ()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    try
                    {
                        return class2.CallStatic<string>("getKeFuQQ", new object[0]);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return "100000000";
        }

        /// <summary>
        /// Returns false both off Android and when the Java call throws.
        /// </summary>
        public bool GetMoreGameBtn()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    try
                    {
                        return class2.CallStatic<bool>("getMoreGameBtn", new object[0]);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike most boolean getters here, the off-Android fallback is true, so customer service
        /// shows by default in the editor and on other platforms.
        /// </summary>
        public bool GetShowKeFu()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<bool>("getShowKeFu", new object[0]);
                }
            }
            return true;
        }

        /// <summary>
        /// GetShowNotice and the three GetShow getters after it share one shape: false off Android,
        /// and no exception handling on Android.
        /// </summary>
        public bool GetShowNotice()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<bool>("getShowNotice", new object[0]);
                }
            }
            return false;
        }

        public bool GetShowSQHuoDong()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<bool>("getShowSQHuoDong", new object[0]);
                }
            }
            return false;
        }

        public bool GetShowXSHuoDong()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<bool>("getShowXSHuoDong", new object[0]);
                }
            }
            return false;
        }

        public bool GetShowFreeLB()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<bool>("getShowFreeLB", new object[0]);
                }
            }
            return false;
        }

        /// <summary>
        /// Forwards id unchanged as the single Java argument; non-Android platforms do nothing.
        /// </summary>
        public void OpenGiftView(string id)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    class2.CallStatic("OpenGiftView", new object[] { id });
                }
            }
        }

        /// <summary>
        /// Calls the Java telephone handler with no arguments; nothing happens off Android.
        /// </summary>
        public void CallPhone(string name)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    class2.CallStatic("onTelephone", new object[0]);
                }
            }
        }

        /// <summary>
        /// Exceptions from the Java side are swallowed, so a failed launch is silent.
        /// </summary>
        public void CallQQ(string name)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    try
                    {
                        class2.CallStatic("onCallQQ", new object[0]);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Like CallQQ, a Java failure is caught and ignored, and nothing is returned to report it.
        /// </summary>
        public void DoMoreGameClick()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    try
                    {
                        class2.CallStatic("doMoreGameClick", new object[0]);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// After this runs the field is always true: the stored C_DROP value is read, then replaced
        /// by the next assignment.
        /// </summary>
        private void GCacheDrop()
        {
            this._isDropGift = PlayerPrefs.GetInt("C_DROP", 0) == 1;
            this._isDropGift = true;
        }

        /// <summary>
        /// Same as GCacheDrop for the A flag: the PlayerPrefs read has no lasting effect and the
        /// field ends true.
        /// </summary>
        private void GCacheDropA()
        {
            this._isDropGiftA = PlayerPrefs.GetInt("C_DROPA", 0) == 1;
            this._isDropGiftA = true;
        }

        /// <summary>
        /// Returns empty off Android; on Android a Java exception is not caught.
        /// </summary>
        public string GetAbout()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<string>("AboutFuntion", new object[0]);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns nothing and reports no outcome; off Android it does nothing.
        /// </summary>
        public void GetGift()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    class2.CallStatic("getGift", new object[0]);
                }
            }
        }

        /// <summary>
        /// False off Android; on Android the Java value is returned as is.
        /// </summary>
        public bool GetHalfscreen()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<bool>("getHalfscreen", new object[0]);
                }
            }
            return false;
        }

        /// <summary>
        /// Returns empty both off Android and when the Java call throws, so callers cannot tell the
        /// two apart.
        /// </summary>
        public string GetSecretNum()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    try
                    {
                        return class2.CallStatic<string>("GetSecretNum", new object[0]);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Off Android a fixed version label is returned; on Android exceptions are not caught.
        /// </summary>
        public string GetVersion()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<string>("VersionFuntion", new object[0]);
                }
            }
            return "V1.0";
        }

        /// <summary>
        /// FailLevel, FinishLevel and StartLevel each pass the level name as the only Java argument
        /// and do nothing elsewhere.
        /// </summary>
        public void FailLevel(string name)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    object[] objArray1 = new object[] { name };
                    class2.CallStatic("failLevel", objArray1);
                }
            }
        }

        public void FinishLevel(string name)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    object[] objArray1 = new object[] { name };
                    class2.CallStatic("finishLevel", objArray1);
                }
            }
        }

        /// <summary>
        /// GCacheDrop runs first, so the field is reset to true; on Android the Java value then
        /// replaces it, so off Android this always returns true.
        /// </summary>
        public bool IsDropGift()
        {
            this.GCacheDrop();
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    // The Java answer is stored in the field as well as returned.
                    this._isDropGift = class2.CallStatic<bool>("getDropB", new object[0]);
                }
            }
            return this._isDropGift;
        }

        /// <summary>
        /// Same sequence as IsDropGift for the A flag: true off Android, the Java value on Android.
        /// </summary>
        public bool IsDropGiftA()
        {
            this.GCacheDropA();
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    this._isDropGiftA = class2.CallStatic<bool>("getDropA", new object[0]);
                }
            }
            return this._isDropGiftA;
        }

        /// <summary>
        /// D has no cached field: the Java result is returned directly, and off Android the answer
        /// is false.
        /// </summary>
        public bool IsDropGiftD()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return false;
            }
            bool flag;
            using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
            {
                flag = class2.CallStatic<bool>("getDropD", new object[0]);
            }
            return flag;
        }

        /// <summary>
        /// Mirrors IsDropGiftD except that the off-Android answer is true.
        /// </summary>
        public bool IsDropGiftE()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return true;
            }
            bool flag;
            using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
            {
                flag = class2.CallStatic<bool>("getDropE", new object[0]);
            }
            return flag;
        }

        /// <summary>
        /// The Java side returns an int; only 1 counts as true, so 0, 2 or -1 all give false. Off
        /// Android the answer is true.
        /// </summary>
        public bool IsPaymentForCancel()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return true;
            }
            bool flag;
            using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
            {
                flag = class2.CallStatic<int>("PaymentForCancel", new object[0]) == 1;
            }
            return flag;
        }

        /// <summary>
        /// Returns the raw Java int unchecked, or 0 off Android.
        /// </summary>
        public int MMCertificationClick()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return 0;
            }
            int num;
            using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
            {
                num = class2.CallStatic<int>("MMCertificationClick", new object[0]);
            }
            return num;
        }

        /// <summary>
        /// Same pass-through as MMCertificationClick, with 0 off Android.
        /// </summary>
        public int MMCertificationCtl()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return 0;
            }
            int num;
            using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
            {
                num = class2.CallStatic<int>("MMCertificationCtl", new object[0]);
            }
            return num;
        }

        /// <summary>
        /// Raw Java int, or 0 off Android.
        /// </summary>
        public int V_Image()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return 0;
            }
            int num;
            using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
            {
                num = class2.CallStatic<int>("V_Image", new object[0]);
            }
            return num;
        }

        /// <summary>
        /// Calls the Java onPause entry point; nothing runs off Android.
        /// </summary>
        public void OnPause()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    class2.CallStatic("onPause", new object[0]);
                }
            }
        }

        /// <summary>
        /// False off Android; Java exceptions are not caught.
        /// </summary>
        public bool ShowAct()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<bool>("getAct", new object[0]);
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the bool result of the Java setBuy call; off Android the result is true.
        /// </summary>
        public bool setBuy()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<bool>("setBuy", new object[0]);
                }
            }
            return true;
        }

        /// <summary>
        /// ShowButton, ShowVip and ShowPrice all default to true off Android, so those features are
        /// on unless Java says otherwise.
        /// </summary>
        public bool ShowButton()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<bool>("getBuy", new object[0]);
                }
            }
            return true;
        }

        public bool ShowVip()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<bool>("getVip", new object[0]);
                }
            }
            return true;
        }

        /// <summary>
        /// ShowExit, ShowGiftFinger and ShowSamllLB default to false off Android.
        /// </summary>
        public bool ShowExit()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<bool>("showExit", new object[0]);
                }
            }
            return false;
        }

        public bool ShowGiftFinger()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<bool>("showGiftFinger", new object[0]);
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a float from Java; off Android it returns the 1.6 fallback, which this class
        /// does not interpret.
        /// </summary>
        public float ShowHighPrice()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<float>("getHighPrice", new object[0]);
                }
            }
            return 1.6f;
        }

        public bool ShowPrice()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<bool>("getIsView", new object[0]);
                }
            }
            return true;
        }

        public bool ShowSamllLB()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    return class2.CallStatic<bool>("showSamllLB", new object[0]);
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike GetShowSQHuoDong, this asks the game's main object, not Java. The cast throws
        /// InvalidCastException if MainManager.Instance is not a GameMain.
        /// </summary>
        public bool ShowSQHuoDong()
        {
            GameMain main = (GameMain) MainManager.Instance;
            return main.GetShowSQHuoDong();
        }

        /// <summary>
        /// Writes the flag as 1 or 0 under the same key GCacheDrop reads, and saves PlayerPrefs to
        /// disk right away.
        /// </summary>
        private void SCacheDrop()
        {
            PlayerPrefs.SetInt("C_DROP", !this._isDropGift ? 0 : 1);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Same as SCacheDrop for the A flag and its key.
        /// </summary>
        private void SCacheDropA()
        {
            PlayerPrefs.SetInt("C_DROPA", !this._isDropGiftA ? 0 : 1);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Expects exactly three '|'-separated integers, e.g. "5|7|9" gives giftIds [5, 7, 9]; any
        /// other count returns without doing anything.
        /// </summary>
        private void ShowGift(string str)
        {
            string[] strArray = str.Split(new char[] { '|' });
            if (strArray.Length == 3)
            {
                int cmd = 10011;
                List<int> giftIds = new List<int>();
                foreach (string str2 in strArray)
                {
                    // int.Parse throws on a non-numeric part such as "5|x|9"; that happens before
                    // the handler is attached, so nothing is left subscribed.
                    giftIds.Add(int.Parse(str2));
                }
                // Attaching before sending means the handler is in place whenever the 30005 reply
                // comes back; each ShowGift call adds one more entry to the delegate.
                NetManager.Instance.OnReceiveServerData = (ReceiveNetWorkData) Delegate.Combine(NetManager.Instance.OnReceiveServerData, new ReceiveNetWorkData(this.OnReceiveServerData));
                // 10011 and the three ids go to MakeLocalDrop, and its result is sent as text.
                string code = LocalManager.Instance.MakeLocalDrop(cmd, giftIds).ToString();
                this.SubmitHandler(code);
            }
        }

        /// <summary>
        /// Uses 30005 as both the message id and the command type, the same id OnReceiveServerData
        /// waits for.
        /// </summary>
        private void SubmitHandler(string code)
        {
            CCMD30005 command = new CCMD30005();
            command.code = code;
            NetManager.Instance.SendData(30005, command);
        }

        /// <summary>
        /// Replies with any other cmd are ignored and leave the handler attached.
        /// </summary>
        private void OnReceiveServerData(int cmd, BaseCommand data)
        {
            if (cmd == 30005)
            {
                // An empty goods dictionary skips the window but still hides loading and detaches
                // below.
                if (data.gotGoodsDic.Values.Count > 0)
                {
                    GetGoodsWin win = SceneManager.Instance.CurrentSence.ShowWindow("GetGoodsWin").GetComponent<GetGoodsWin>();
                    win.SetData(data.gotGoodsDic);
                }
                // Loading is hidden for every 30005 reply, with or without goods.
                HUDManager.Instance.ShowLoading(false);
                // Delegate.Remove with a new delegate for the same method and target removes one
                // matching entry, undoing one Delegate.Combine from ShowGift.
                NetManager.Instance.OnReceiveServerData = (ReceiveNetWorkData) Delegate.Remove(NetManager.Instance.OnReceiveServerData, new ReceiveNetWorkData(this.OnReceiveServerData));
            }
        }

        /// <summary>
        /// Same pattern as FinishLevel: the name is the only Java argument.
        /// </summary>
        public void StartLevel(string name)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass class2 = new AndroidJavaClass("com.bribevo.scode.GiftController"))
                {
                    object[] objArray1 = new object[] { name };
                    class2.CallStatic("startLevel", objArray1);
                }
            }
        }
    }
}
