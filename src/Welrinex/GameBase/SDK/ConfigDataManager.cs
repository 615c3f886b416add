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

        public JsonData LoadStringToJson(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return null;
            }
            return JsonMapper.ToObject(content);
        }
    }
}
