// Stand-in for NGUI's UIRect and UIWidget (NGUI can't be had here): a widget keeps its colour,
// alpha and size; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public virtual float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color { get { return mColor; } set { mColor = value; } }

    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

    public int width { get { return mWidth; } set { mWidth = value; } }

    public int height { get { return mHeight; } set { mHeight = value; } }

    public void SetDimensions(int w, int h)
    {
        mWidth = w;
        mHeight = h;
    }

    public virtual void MakePixelPerfect() { }
}
