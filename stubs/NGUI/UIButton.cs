// Stand-in for NGUI's UIButtonColor and UIButton (NGUI can't be had here): a tap (the OnClick
// message) runs the button's onClick delegates while it is enabled; the button keeps its state and
// its sprites' names.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public GameObject tweenTarget;
    public Color defaultColor = Color.white;
    public Color hover = Color.white;
    public Color pressed = Color.gray;
    public Color disabledColor = Color.gray;
    public float duration = 0.2f;

    protected State mState = State.Normal;

    public State state { get { return mState; } set { SetState(value, false); } }

    public virtual void SetState(State state, bool instant) { mState = state; }

    public void ResetDefaultColor() { }
}

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public bool dragHighlight;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] string mNormalSprite;
    bool mEnabled = true;

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null && mState == State.Normal) sprite.spriteName = value;
        }
    }

    public virtual bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            return col != null ? col.enabled && mEnabled : mEnabled;
        }
        set
        {
            mEnabled = value;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    public override void SetState(State state, bool instant)
    {
        base.SetState(state, instant);
        UISprite sprite = GetComponent<UISprite>();
        if (sprite == null) return;
        string name = state == State.Disabled ? disabledSprite : state == State.Pressed ? pressedSprite : state == State.Hover ? hoverSprite : mNormalSprite;
        if (!string.IsNullOrEmpty(name)) sprite.spriteName = name;
    }

    protected virtual void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

public class UIWidgetContainer : MonoBehaviour { }
