/*
 * Loads sounds.txt into an id-keyed map of AudioVo entries and answers lookups by id; InitData
 * must run before GetAudioVoById can return anything.
 */
using System.Collections.Generic;
using LitJson;
using Welrinex.GameBase.SDK;

namespace BralaVio.FightCorpse.Audio
{
    public class SoundsManager
    {
        private static readonly SoundsManager _instance = new SoundsManager();

        private Dictionary<int, AudioVo> _audioDic = new Dictionary<int, AudioVo>();

        public static SoundsManager Instance
        {
            get
            {
                return SoundsManager._instance;
            }
        }

        public void InitData()
        {
            // Clearing first lets InitData run again as a reload without keeping stale entries.
            _audioDic.Clear();
            JsonData data = ConfigDataManager.Instance.LoadFileToJson("sounds.txt");
            if (data == null)
            {
                return;
            }
            foreach (JsonData item in data)
            {
                AudioVo vo = JsonMapper.ToObject<AudioVo>(item.ToJson());
                // A later row with a repeated id overwrites the earlier one.
                _audioDic[vo.id] = vo;
            }
        }

        public AudioVo GetAudioVoById(int id)
        {
            AudioVo vo;
            // An unknown id leaves vo null, so callers get null and not an exception.
            _audioDic.TryGetValue(id, out vo);
            return vo;
        }
    }
}
