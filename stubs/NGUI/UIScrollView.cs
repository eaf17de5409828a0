// Stand-in for NGUI's UIScrollView (NGUI can't be had here): the view moves its panel over the
// content beneath it. Nothing is dragged here; the scripts set the view's place: ResetPosition puts
// it back at the start of its content, SetDragAmount at a fraction of the way through the content
// that lies outside the panel's clip region (the content's extent is its active widgets' rectangles).
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    bool mStartKnown;
    Vector3 mStartPos;
    Vector2 mStartClip;

    public void ResetPosition() { SetDragAmount(0f, 0f, false); }

    /// <summary>x: 0 shows the content's left edge, 1 its right edge; y: 0 its top, 1 its bottom.</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel panel = GetComponent<UIPanel>();
        if (!mStartKnown)
        {
            // The place the view has when first set is the start of its content.
            mStartKnown = true;
            mStartPos = transform.localPosition;
            mStartClip = panel.clipOffset;
        }
        Vector4 clip = panel.baseClipRegion;
        float right = 0f, bottom = 0f;
        if (clip.z > 0f && clip.w > 0f)
        {
            float clipRight = clip.x + mStartClip.x + clip.z / 2f, clipBottom = clip.y + mStartClip.y - clip.w / 2f;
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
            {
                Vector3 p = transform.InverseTransformPoint(w.transform.position);
                right = Mathf.Max(right, p.x + w.width / 2f - clipRight);
                bottom = Mathf.Max(bottom, clipBottom - (p.y - w.height / 2f));
            }
        }
        Vector2 move = new Vector2(right * Mathf.Clamp01(x), bottom * Mathf.Clamp01(y));
        transform.localPosition = mStartPos + new Vector3(-move.x, move.y, 0f);
        panel.clipOffset = mStartClip + new Vector2(move.x, -move.y);
    }
}
