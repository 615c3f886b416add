// Stands in for NGUI: tables, scroll views, anchors, viewports and springs. A table lays its children out in a grid; a spring moves its object to the target and then reports.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public int columns;
    public bool repositionNow;

    private void Start()
    {
        Reposition();
    }

    private void LateUpdate()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    // Active children in order, left to right then down; the cell is the largest widget.
    private void Reposition()
    {
        // Every cell takes the largest widget's size, with no padding, whereas NGUI's table sizes
        // each column and each row by its own largest child.
        List<Transform> list = new List<Transform>();
        float w = 0f, h = 0f;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf)
            {
                continue;
            }
            list.Add(t);
            UIWidget widget = t.GetComponent<UIWidget>();
            if (widget != null)
            {
                w = Mathf.Max(w, widget.width);
                h = Mathf.Max(h, widget.height);
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            int col = columns > 0 ? i % columns : i, row = columns > 0 ? i / columns : 0;
            list[i].localPosition = new Vector3(col * w, -row * h, list[i].localPosition.z);
        }
    }
}

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    /// <summary>
    /// This is never raised in this stub, whereas NGUI calls it when the view comes to rest after a
    /// drag.
    /// </summary>
    public OnDragNotification onStoppedMoving;
    private Vector3 mStartPos;

    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    private void Awake()
    {
        mStartPos = transform.localPosition;
    }

    /// <summary>
    /// This returns the view to where it stood at Awake, whereas NGUI's ResetPosition sets the drag
    /// amount from the content pivot.
    /// </summary>
    public void ResetPosition()
    {
        transform.localPosition = mStartPos;
    }

    private bool mDragging;

    // A drag moves the view sideways; releasing the press ends the drag.
    internal void Drag(Vector2 delta)
    {
        if (!mDragging)
        {
            mDragging = true;
            if (onDragStarted != null)
            {
                onDragStarted();
            }
        }
        transform.localPosition += new Vector3(delta.x, 0f, 0f);
    }

    internal void Release()
    {
        if (!mDragging)
        {
            return;
        }
        mDragging = false;
        if (onDragFinished != null)
        {
            onDragFinished();
        }
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    private void OnDrag(Vector2 delta)
    {
        if (scrollView != null)
        {
            scrollView.Drag(delta);
        }
    }

    private void OnPress(bool isPressed)
    {
        if (scrollView != null && !isPressed)
        {
            scrollView.Release();
        }
    }
}

/// <summary>
/// This stub only stores the side, whereas NGUI's anchor moves the object to that side of the
/// screen; here it never moves.
/// </summary>
public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center
    }

    public Side side = Side.Center;
}

public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
}

public class UIDraggableCamera : MonoBehaviour
{
}

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    private Vector3 target;
    private float strength;
    public OnFinished onFinished;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    // Moves pos the share of the remaining way covered in deltaTime; false once it is at the target.
    internal static bool Spring(ref Vector3 pos, Vector3 target, float strength, float deltaTime)
    {
        pos += (target - pos) * (1f - Mathf.Exp(-strength * Mathf.Min(deltaTime, 1f)));
        if ((target - pos).sqrMagnitude >= 0.01f)
        {
            return true;
        }
        pos = target;
        return false;
    }

    private void Update()
    {
        Vector3 pos = transform.localPosition;
        enabled = Spring(ref pos, target, strength, Time.unscaledDeltaTime);
        transform.localPosition = pos;
        if (!enabled && onFinished != null)
        {
            onFinished();
        }
    }
}

public class SpringPosition : MonoBehaviour
{
    private Vector3 target;
    private float strength;
    public bool worldSpace;
    public bool ignoreTimeScale;

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPosition>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    private void Update()
    {
        Vector3 pos = worldSpace ? transform.position : transform.localPosition;
        enabled = SpringPanel.Spring(ref pos, target, strength, ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
        if (worldSpace)
        {
            transform.position = pos;
        }
        else
        {
            transform.localPosition = pos;
        }
    }
}
