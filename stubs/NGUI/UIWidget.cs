// Stand-in for NGUI's UIRect and UIWidget (NGUI can't be had here): a widget keeps its colour,
// alpha, depth and size; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public virtual float alpha { get; set; } = 1f;

    public virtual void Invalidate(bool includeChildren) { }

    public virtual void UpdateAnchors() { }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mDepth;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected Pivot mPivot = Pivot.Center;

    public Color color { get { return mColor; } set { mColor = value; } }

    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

    public int depth { get { return mDepth; } set { mDepth = value; } }

    public virtual int width { get { return mWidth; } set { mWidth = value; } }

    public virtual int height { get { return mHeight; } set { mHeight = value; } }

    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    public bool isVisible { get { return enabled && gameObject.activeInHierarchy && mColor.a > 0.001f; } }

    public void SetDimensions(int w, int h)
    {
        mWidth = w;
        mHeight = h;
    }

    public virtual void MakePixelPerfect() { }

    public void MarkAsChanged() { }
}
