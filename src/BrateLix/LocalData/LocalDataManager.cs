/*
 * Gives one shared instance that passes file loading on to ConfigLoadManager and ConfigDataManager
 * and keeps small settings in Unity PlayerPrefs. Each Save/Get pair wraps a fixed key for the
 * account key, server number, first-bet flag, home URL and a fuben model per city, whose key is
 * the prefix followed by the city id. The getters return an empty string, 0 or 0f for a key that
 * was never saved, so a saved 0 and a missing key read the same.
 */
using System.IO;
using Welrinex.GameBase.SDK;
using LitJson;
using UnityEngine;
namespace BrateLix.LocalData
{
	public class LocalDataManager
	{
        /// <summary>
        /// Created when the class is first used and returned by Instance.
        /// </summary>
        private static readonly LocalDataManager instance = new LocalDataManager();
        private static readonly string ACCOUNT_KEY = "account_key";
        private static readonly string SERVER_KEY = "server_sn";
        private static readonly string FUBEN_MODEL = "fuben_model";
        private static readonly string HOME_URL = "home_url";//首页url
        private static readonly string FISRT_BET = "FISRT_BET";//首次下注
        public static LocalDataManager Instance { get { return instance; } }

        /// <summary>
        /// Does the same as LoadFileToStream.
        /// </summary>
        public Stream LoadProtoBufFile(string filename)
        {
            return LoadFileToStream(filename);
        }
        public Stream LoadFileToStream(string filename)
        {
            return ConfigLoadManager.Instance.LoadFileToStream(filename);
        }

        public string LoadFileToString(string filename)
        {
            return ConfigLoadManager.Instance.LoadFileToString(filename);
        }

        public JsonData LoadFileToJson(string filename)
        {
            return ConfigDataManager.Instance.LoadFileToJson(filename);
        }

        public JsonData LoadStringToJson(string content)
        {
            return ConfigDataManager.Instance.LoadStringToJson(content);
        }

        /// <summary>
        /// Loads the scene config from the file named "Sences.txt", spelled as it is here.
        /// </summary>
        public JsonData LoadScenesConfig()
        {
            return LoadFileToJson("Sences.txt");
        }

        public void SaveAccountKey(string value)
        {
            SaveValue(ACCOUNT_KEY, value);
        }
        public string GetAccountKey()
        {
            return GetStringValue(ACCOUNT_KEY);
        }

        public void SaveServerSN(int sn)
        {
            SaveValue(SERVER_KEY, sn);
        }
        public int GetServerSN()
        {
            return GetIntValue(SERVER_KEY);
        }

        //fuben_model
        public void SaveFuBenModel(int cityId, int model)
        {
            // The key is the prefix followed by the city id, so city 5 uses "fuben_model5" and
            // each city keeps its own value.
            SaveValue(FUBEN_MODEL + cityId.ToString(), model);
        }
        public int GetFuBenModel(int cityId)
        {
            return GetIntValue(FUBEN_MODEL + cityId.ToString());
        }
        /// <summary>
        /// 首次下注
        /// </summary>
        /// <param name="status"></param>
        public void SaveFirstBet(int status)
        {
            SaveValue(FISRT_BET, status);
        }
        public int GetFirstBet()
        {
            return GetIntValue(FISRT_BET);
        }
        //HOME_URL
        public void SaveHomeURL(string key)
        {
            SaveValue(HOME_URL, key);
        }
        public string GetHomeURL()
        {
            return GetStringValue(HOME_URL);
        }

        /// <summary>
        /// The three SaveValue overloads pick the PlayerPrefs setter from the value's type. A later
        /// Get must use the matching type for the same key.
        /// </summary>
        public void SaveValue(string key, string value) {
            PlayerPrefs.SetString(key, value);
        }
        public void SaveValue(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }
        public void SaveValue(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }
        public string GetStringValue(string key)
        {
            // HasKey is checked first so that a missing key gives an empty string.
            if (PlayerPrefs.HasKey(key))
            {
                return PlayerPrefs.GetString(key);
            }
            return string.Empty;
        }
        public int GetIntValue(string key)
        {
            if (PlayerPrefs.HasKey(key))
            {
                return PlayerPrefs.GetInt(key);
            }
            return 0;
        }
        public float GetFloatValue(string key)
        {
            if (PlayerPrefs.HasKey(key))
            {
                return PlayerPrefs.GetFloat(key);
            }
            return 0f;
        }

        #region unity方法
        /// <summary>
        /// [只读] 应用程序数据文件夹路径
        /// 在Unity Editor下为：工程根目录/Assets/StreamingAssets
        /// </summary>
        /// <returns></returns>
        public string GetAppDataPath()
        {
            // Gives Unity's StreamingAssets folder path for the running platform.
            return Application.streamingAssetsPath;
        }

        #endregion
    }
}
