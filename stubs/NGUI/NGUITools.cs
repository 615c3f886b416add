// Stands in for NGUI: NGUITools helpers (layers, depths, children) and RealTime.
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        SetChildLayer(go.transform, layer);
    }

    public static void SetChildLayer(Transform t, int layer)
    {
        foreach (Transform child in t)
        {
            child.gameObject.layer = layer;
            SetChildLayer(child, layer);
        }
    }

    // One more than the deepest widget under go.
    public static int CalculateNextDepth(GameObject go)
    {
        int depth = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
        {
            depth = System.Math.Max(depth, w.depth);
        }
        return depth + 1;
    }

    public static T AddWidget<T>(GameObject go) where T : UIWidget
    {
        int depth = CalculateNextDepth(go);
        GameObject child = new GameObject(typeof(T).Name);
        child.layer = go.layer;
        child.transform.SetParent(go.transform, false);
        T widget = (T)child.AddComponent(typeof(T));
        widget.depth = depth;
        return widget;
    }

    // Puts go's panels and widgets above every other one under the same root.
    public static void BringForward(GameObject go)
    {
        int panelDepth = 0, widgetDepth = 0;
        Transform root = go.transform.root;
        foreach (UIPanel p in root.GetComponentsInChildren<UIPanel>(true))
        {
            panelDepth = System.Math.Max(panelDepth, p.depth + 1);
        }
        foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>(true))
        {
            widgetDepth = System.Math.Max(widgetDepth, w.depth + 1);
        }
        foreach (UIPanel p in go.GetComponentsInChildren<UIPanel>(true))
        {
            p.depth += panelDepth;
        }
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
        {
            w.depth += widgetDepth;
        }
    }
}

public static class RealTime
{
    public static float time
    {
        get { return Time.realtimeSinceStartup; }
    }
}
