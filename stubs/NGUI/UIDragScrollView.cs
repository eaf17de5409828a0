// Stand-in for NGUI's UIDragScrollView (NGUI can't be had here): names the scroll view that drags on
// its object would move; nothing is dragged here.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
