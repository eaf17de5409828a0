// Stand-in for NGUI's UIInput (NGUI can't be had here): an input field's text (at most
// characterLimit characters when that is set), the hint shown while it is empty, and whether it has
// the focus (OnSelect, sent by the tap that selects it or another object); a change of the text runs
// onChange, with UIInput.current set to the field. Its label (a child UILabel unless one is set)
// shows the text, or the hint while the text is empty and the field not selected.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    static UIInput selection;

    public UILabel label;
    public int characterLimit;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mValue = "";
    [SerializeField] string mDefaultText = "";

    public string defaultText { get { return mDefaultText; } set { mDefaultText = value; UpdateLabel(); } }

    void UpdateLabel()
    {
        if (label == null) label = GetComponentInChildren<UILabel>(true);
        if (label != null) label.text = mValue.Length > 0 || isSelected ? mValue : mDefaultText;
    }

    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (value) selection = this; else if (selection == this) selection = null;
            UpdateLabel();
        }
    }

    void OnSelect(bool isSelected) { this.isSelected = isSelected; }

    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null) value = "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (mValue == value) return;
            mValue = value;
            UpdateLabel();
            if (current != null) return;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = null; }
        }
    }
}
