// Small working replacement for NGUI (outside code): the widgets keep and change their state as the
// scripts expect (text, sprite, colour, fill, anchors, values), tweens run while enabled, and
// EventDelegate calls its target method. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    [Serializable]
    public class AnchorPoint
    {
        public float relative;
        public float absolute;

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = absolute;
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();
}

public class UIWidget : UIRect
{
    [SerializeField] Color mColor = Color.white;
    [SerializeField] Texture mTexture;
    [SerializeField] int mWidth = 100;
    [SerializeField] int mHeight = 100;

    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public virtual Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
    public int width { get { return mWidth; } }
    public int height { get { return mHeight; } }

    public void SetDimensions(int w, int h)
    {
        mWidth = w;
        mHeight = h;
    }
}

public class UIBasicSprite : UIWidget
{
    [SerializeField] float mFillAmount = 1f;
    [SerializeField] bool mInvert;

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
    public bool invert { get { return mInvert; } set { mInvert = value; } }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] string mSpriteName = "";

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIBasicSprite { }

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UIPanel : UIRect
{
    public int depth;
}

public class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer { }

/// <summary>As in NGUI, a tap (OnClick) on an enabled button runs its onClick; a button whose collider is off
/// takes no taps.</summary>
public class UIButton : UIButtonColor
{
    [SerializeField] bool mEnabled = true;
    [SerializeField] string mNormalSprite = "";
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        Collider col = GetComponent<Collider>();
        if (!isEnabled || (col != null && !col.enabled)) return;
        foreach (EventDelegate d in onClick.ToArray()) d.Execute();
    }

    public bool isEnabled { get { return mEnabled; } set { mEnabled = value; } }

    /// <summary>As in NGUI, also the sprite of the UISprite on the button's object.</summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }
}

/// <summary>As in NGUI, a change of the value calls onChange.</summary>
public class UIProgressBar : UIWidgetContainer
{
    [SerializeField] float mValue = 1f;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            foreach (EventDelegate d in onChange.ToArray()) d.Execute();
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }

/// <summary>Lays out its active children one below the other.</summary>
public class UIGrid : UIWidgetContainer
{
    public float cellHeight = 200f;

    public void Reposition()
    {
        int row = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            child.localPosition = new Vector3(0f, -cellHeight * row++, 0f);
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public Vector2 dragAmount;

    public void SetDragAmount(float x, float y, bool updateScrollbars) { dragAmount = new Vector2(x, y); }
}

/// <summary>The typed value shows in the input's label, as in NGUI.</summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
    public bool hideInput;
    [SerializeField] string mValue = "";

    public bool isSelected { get; set; }

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null) label.text = mValue;
        }
    }
}

/// <summary>Runs from 0 to 1 over duration seconds of unscaled time while enabled, then disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    [SerializeField] float mFactor;
    [SerializeField] bool mForward = true;

    public float tweenFactor { get { return mFactor; } }

    protected abstract void OnUpdate(float factor);

    public void ResetToBeginning()
    {
        mFactor = mForward ? 0f : 1f;
        OnUpdate(mFactor);
    }

    public void PlayForward()
    {
        mForward = true;
        enabled = true;
    }

    void Update()
    {
        float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
        mFactor = Mathf.Clamp01(mFactor + (mForward ? step : -step));
        OnUpdate(mFactor);
        if (mForward ? mFactor >= 1f : mFactor <= 0f) enabled = false;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.color = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor, from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = from + (to - from) * factor;
    }
}

[Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate() { }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public bool Execute()
    {
        if (target == null || string.IsNullOrEmpty(methodName)) return false;
        Engine.Invoke(target, methodName, null, false);
        return true;
    }
}

public static class NGUITools
{
    public static float soundVolume { get; set; } = 1f;

    /// <summary>The clips asked for (nothing is heard here).</summary>
    public static readonly List<AudioClip> Played = new List<AudioClip>();

    public static AudioSource PlaySound(AudioClip clip)
    {
        if (clip == null || soundVolume <= 0f) return null;
        Played.Add(clip);
        return null;
    }
}
