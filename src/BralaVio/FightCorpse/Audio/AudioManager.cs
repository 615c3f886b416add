using System;
using UnityEngine;

namespace BralaVio.FightCorpse.Audio
{
    public class AudioManager
    {
        private static readonly AudioManager _instance = new AudioManager();

        public static AudioManager Instance
        {
            get
            {
                return AudioManager._instance;
            }
        }

        public void PlaySound(AudioVo vo, GameObject go)
        {
            throw new NotImplementedException("framework and start");
        }

        public void StopSound(GameObject go)
        {
            throw new NotImplementedException("framework and start");
        }
    }
}
