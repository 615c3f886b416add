// Stands in for iTween: moves and camera fades as components that change their value over time, then send "oncomplete" to the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear
    }

    public static class Defaults
    {
        public static float cameraFadeDepth = 999999f;
    }

    private static GameObject cameraFade;
    private Action<float> apply;
    private float time;
    private float delay;
    private float elapsed;
    private string oncomplete;
    private GameObject oncompletetarget;
    private object oncompleteparams;

    /// <summary>
    /// An odd count silently drops the last argument here; iTween itself logs an error and returns
    /// null.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    private static float Number(Hashtable args, string key, float value)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : value;
    }

    private static void Launch(GameObject target, Hashtable args, Action<float> apply)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.apply = apply;
        // Any "easetype" is ignored, so every tween here runs linearly; iTween defaults to
        // easeOutExpo.
        tween.time = Number(args, "time", 1f);
        tween.delay = Number(args, "delay", 0f);
        tween.oncomplete = args["oncomplete"] as string;
        tween.oncompleteparams = args["oncompleteparams"];
        tween.oncompletetarget = (args["oncompletetarget"] as GameObject) ?? target;
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
        apply(t);
        if (t >= 1f)
        {
            Destroy(this);
            if (!string.IsNullOrEmpty(oncomplete))
            {
                oncompletetarget.SendMessage(oncomplete, oncompleteparams, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    // Along "path" (points) or to "position" (a point or a Transform); world space unless "islocal".
    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool local = args.Contains("islocal") && (bool)args["islocal"];
        Transform tr = target.transform;
        Vector3[] path = args["path"] as Vector3[];
        if (path == null)
        {
            object pos = args["position"];
            path = new Vector3[] { local ? tr.localPosition : tr.position, pos is Transform ? ((Transform)pos).position : (Vector3)pos };
        }
        Launch(target, args, t =>
        {
            float f = t * (path.Length - 1);
            int i = Mathf.Min((int)f, path.Length - 2);
            Vector3 p = path[i] + (path[i + 1] - path[i]) * (f - i);
            if (local)
            {
                tr.localPosition = p;
            }
            else
            {
                tr.position = p;
            }
        });
    }

    // Eases the position a share of the way to the target each frame.
    public static void MoveUpdate(GameObject target, Vector3 position, float time)
    {
        Transform tr = target.transform;
        tr.position += (position - tr.position) * Mathf.Clamp01(Time.deltaTime / time);
    }

    public static Texture2D CameraTexture(Color color)
    {
        Texture2D tex = new Texture2D(1, 1);
        tex.SetPixel(0, 0, color);
        return tex;
    }

    // A full-screen see-through black GUITexture that CameraFadeTo darkens.
    public static GameObject CameraFadeAdd()
    {
        if (cameraFade == null)
        {
            cameraFade = new GameObject("iTween Camera Fade");
            cameraFade.transform.position = new Vector3(0.5f, 0.5f, Defaults.cameraFadeDepth);
            GUITexture gui = cameraFade.AddComponent<GUITexture>();
            gui.texture = CameraTexture(Color.black);
            gui.color = new Color(0.5f, 0.5f, 0.5f, 0f);
        }
        return cameraFade;
    }

    public static void CameraFadeTo(float amount, float time)
    {
        if (cameraFade == null)
        {
            return;
        }
        GUITexture gui = cameraFade.GetComponent<GUITexture>();
        Color c = gui.color;
        Launch(cameraFade, Hash("time", time), t => gui.color = new Color(c.r, c.g, c.b, c.a + (amount - c.a) * t));
    }

    public static void DrawLine(Vector3[] line, Color color)
    {
        for (int i = 0; i + 1 < line.Length; i++)
        {
            Debug.DrawLine(line[i], line[i + 1], color);
        }
    }

    public static void DrawPath(Vector3[] path, Color color)
    {
        DrawLine(path, color);
    }
}
