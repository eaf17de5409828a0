// Stand-in for NGUI's UIButtonColor and UIButton (NGUI can't be had here): a tap (the OnClick
// message) runs the button's onClick delegates while it is enabled; the button keeps its state and
// shows its state's sprite.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public Color defaultColor = Color.white;

    protected State mState = State.Normal;

    public State state { get { return mState; } set { SetState(value, false); } }

    public virtual void SetState(State state, bool instant) { mState = state; }
}

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public string hoverSprite;
    public string pressedSprite;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] string mNormalSprite;
    [SerializeField] bool mEnabled = true;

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

    /// <summary>Off while the component is disabled, or set off (which also turns off its collider).</summary>
    public bool isEnabled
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
        string name = state == State.Pressed ? pressedSprite : state == State.Hover ? hoverSprite : state == State.Normal ? mNormalSprite : null;
        if (sprite != null && !string.IsNullOrEmpty(name)) sprite.spriteName = name;
    }

    void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

public class UIWidgetContainer : MonoBehaviour { }
