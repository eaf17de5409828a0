// Stand-in for NGUI's UICamera (NGUI can't be had here): the component that turns touches into the
// OnClick and OnPress messages; here the host sends those messages itself and, for each press and
// release anywhere, calls onPress, as NGUI's UICamera does.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public delegate void BoolDelegate(GameObject go, bool state);

    public static BoolDelegate onPress;
}
