/*
 * Reads config text through ConfigLoadManager and parses it with LitJson. LoadFileToList turns a
 * missing or empty file into an empty list rather than null.
 */
using System.Collections.Generic;
using LitJson;

namespace Welrinex.GameBase.SDK
{
    public class ConfigDataManager
    {
        private static readonly ConfigDataManager _instance = new ConfigDataManager();

        public static ConfigDataManager Instance
        {
            get
            {
                return ConfigDataManager._instance;
            }
        }

        public JsonData LoadFileToJson(string fileName)
        {
            return LoadStringToJson(ConfigLoadManager.Instance.LoadFileToString(fileName));
        }

        public List<T> LoadFileToList<T>(string fileName)
        {
            JsonData data = LoadFileToJson(fileName);
            // The JsonData is written back to JSON text and then mapped to List<T>, so the file's
            // top level must be an array whose fields match T.
            return data == null ? new List<T>() : JsonMapper.ToObject<List<T>>(data.ToJson());
        }

        public JsonData LoadStringToJson(string content)
        {
            // Null or empty text yields null instead of a parse error.
            if (string.IsNullOrEmpty(content))
            {
                return null;
            }
            return JsonMapper.ToObject(content);
        }
    }
}
