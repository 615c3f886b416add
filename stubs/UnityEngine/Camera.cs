// Stands in for the Unity engine: cameras and rays (a pinhole projection over the fixed Screen size, no rendering).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance)
        {
            return origin + direction * distance;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

        // The first enabled camera tagged "MainCamera", else null.
        public static Camera main
        {
            get
            {
                Camera[] all = allCameras;
                foreach (Camera c in all)
                {
                    if (c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.enabled)
                    {
                        list.Add(c);
                    }
                }
                return list.ToArray();
            }
        }

        private float aspect
        {
            // This is always the fixed screen's ratio, whereas Unity's camera takes its aspect and
            // screen mapping from its own pixel rectangle, which this stub does not have.
            get { return (float)Screen.width / Screen.height; }
        }

        // Half extents of the view at distance 1 (perspective) or in world units (orthographic).
        private Vector2 HalfView()
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector2 half = HalfView();
            float nx = (pos.x / Screen.width * 2f - 1f) * half.x;
            float ny = (pos.y / Screen.height * 2f - 1f) * half.y;
            Quaternion rot = transform.rotation;
            if (orthographic)
            {
                return new Ray(transform.position + rot * new Vector3(nx, ny, nearClipPlane), rot * Vector3.forward);
            }
            Vector3 dir = rot * new Vector3(nx, ny, 1f);
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }

        // The inverse of ScreenPointToRay: pixels, and z the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector2 half = HalfView();
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float depth = orthographic ? 1f : local.z;
            return new Vector3((local.x / depth / half.x + 1f) * 0.5f * Screen.width, (local.y / depth / half.y + 1f) * 0.5f * Screen.height, local.z);
        }
    }
}
