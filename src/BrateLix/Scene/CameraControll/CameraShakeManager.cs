using System;

namespace BrateLix.Scene.CameraControll
{
    public class CameraShakeManager
    {
        private static readonly CameraShakeManager _instance = new CameraShakeManager();

        public static CameraShakeManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public void Play(int count, int mode, float amplitude, float time, int skillId)
        {
            throw new NotImplementedException("tutorial and fight");
        }
    }
}
