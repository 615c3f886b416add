/*
 * Loads language.txt as one JSON object that maps keys to text and looks up display strings by
 * key. A missing key returns the key itself, so untranslated text shows its key and not an empty
 * label.
 */
using System.Collections.Generic;
using LitJson;
using Welrinex.GameBase.SDK;

namespace BralaVio.FightCorpse.Common
{
    public class LanguageManager
    {
        private static readonly LanguageManager _instance = new LanguageManager();

        private Dictionary<string, string> _textDic = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get
            {
                return LanguageManager._instance;
            }
        }

        public void InitData()
        {
            // Cleared first so a reload drops keys that were removed from the file.
            _textDic.Clear();
            JsonData data = ConfigDataManager.Instance.LoadFileToJson("language.txt");
            if (data == null)
            {
                return;
            }
            foreach (string key in data.Keys)
            {
                // The cast needs every value in the file to be a string.
                _textDic[key] = (string)data[key];
            }
        }

        public string GetValueByKey(string key)
        {
            string value;
            if (_textDic.TryGetValue(key, out value))
            {
                return value;
            }
            // Fallback: when the table lacks GOLD_NOT_ENOUGH, that text itself is shown.
            return key;
        }
    }
}
