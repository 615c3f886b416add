using UnityEngine;

namespace BrateLix.Scene.CameraControll
{
    public class CameraFollow : MonoBehaviour
    {
        public DelegateEffCamera EffCameraDelegate;

        void LateUpdate()
        {
            if (EffCameraDelegate != null)
            {
                EffCameraDelegate();
            }
        }
    }
}
