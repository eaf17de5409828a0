// Stand-in for NGUI's UILabel (NGUI can't be had here): the label keeps its text and style; the
// host's "screen" command prints the text of each active label.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline8 }

    public enum Overflow { ShrinkContent, ResizeFreely }

    [SerializeField] string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }

    public int fontSize { get; set; } = 16;

    public FontStyle fontStyle { get; set; } = FontStyle.Normal;

    public Effect effectStyle { get; set; } = Effect.None;

    public Color effectColor { get; set; } = Color.black;

    public Vector2 effectDistance { get; set; } = Vector2.one;

    public Overflow overflowMethod { get; set; } = Overflow.ShrinkContent;
}
