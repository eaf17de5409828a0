// Stand-in for NGUI's UISprite (NGUI can't be had here): the sprite keeps its atlas, sprite name and
// fill amount; nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

    public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

    [SerializeField] string mSpriteName = "";
    [SerializeField] float mFillAmount = 1f;

    public UIAtlas atlas { get; set; }

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

    public Type type { get; set; } = Type.Simple;

    public FillDirection fillDirection { get; set; }

    public bool invert { get; set; }
}
