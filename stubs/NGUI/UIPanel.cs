// Stand-in for NGUI's UIPanel (NGUI can't be had here): the panel keeps its depth, alpha and clip
// region (baseClipRegion: centre and size; clipOffset: how far the content has scrolled); nothing
// is drawn or clipped.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] int mDepth;
    [SerializeField] Vector2 mClipOffset;
    [SerializeField] Vector4 mClipRange;

    public int depth { get { return mDepth; } set { mDepth = value; } }

    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

    public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
}
