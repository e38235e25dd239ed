// Stand-in for NGUI: a small working replacement for the widgets, grid, event listener and tweeners, written from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    public float fillAmount = 1f;
}

/// <summary>
/// Empty here. NGUI's UIButton tints the widget on hover and press and fires its onClick delegates.
/// </summary>
public class UIButton : MonoBehaviour
{
}

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100f;
    public bool repositionNow;

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        int row = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            // This stub only stacks active children in one column at x 0, spaced by cellHeight.
            // NGUI's UIGrid also uses cellWidth, its arrangement and its per-line limit.
            child.localPosition = new Vector3(0f, -row * cellHeight, 0f);
            row++;
        }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public VectorDelegate onDrag;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    void OnDrag(Vector2 delta)
    {
        if (onDrag != null) onDrag(gameObject, delta);
    }
}

public abstract class UITweener : MonoBehaviour
{
    static readonly List<UITweener> all = new List<UITweener>();
    public float duration = 1f;
    float factor;

    protected UITweener() { all.Add(this); }

    public void ResetToBeginning()
    {
        factor = 0f;
        Apply(0f);
    }

    public void PlayForward()
    {
        enabled = true;
    }

    protected abstract void Apply(float factor);

    internal static void StepAll(float dt)
    {
        all.RemoveAll(t => t == null);
        foreach (UITweener t in all.ToArray())
        {
            if (!t.isActiveAndEnabled) continue;
            t.factor = t.duration > 0f ? t.factor + dt / t.duration : 1f;
            if (t.factor >= 1f)
            {
                t.factor = 1f;
                t.Apply(1f);
                t.enabled = false;
            }
            else t.Apply(t.factor);
        }
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Apply(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = factor >= 1f ? to : from + (to - from) * factor;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float factor)
    {
        transform.localPosition = factor >= 1f ? to : Vector3.Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Apply(float factor)
    {
        transform.localScale = factor >= 1f ? to : Vector3.Lerp(from, to, factor);
    }
}
