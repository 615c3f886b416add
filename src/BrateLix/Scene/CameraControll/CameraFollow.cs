/*
 * Each LateUpdate either hands the camera over to EffCameraDelegate or follows the target from a
 * fixed offset plus the current shake.
 */
using UnityEngine;

namespace BrateLix.Scene.CameraControll
{
    public class CameraFollow : MonoBehaviour
    {
        public DelegateEffCamera EffCameraDelegate;
        public Transform target;
        /// <summary>
        /// By default the camera sits 10 units above the target and 8 behind it along world z.
        /// </summary>
        public Vector3 offset = new Vector3(0, 10, -8);

        void LateUpdate()
        {
            if (EffCameraDelegate != null)
            {
                EffCameraDelegate();
            }
            else if (target != null)
            {
                transform.position = target.position + offset + CameraShakeManager.Instance.Offset;
                transform.LookAt(target.position);
            }
        }
    }
}
