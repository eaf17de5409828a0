// Stand-in for NGUI's UIEventListener (NGUI can't be had here): the delegates a script hangs on an
// object, run when the object gets the OnClick and OnPress messages that a tap sends, unless its
// collider is switched off (a tap can't reach it then).
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    bool isColliderEnabled
    {
        get
        {
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
    }

    void OnClick() { if (isColliderEnabled && onClick != null) onClick(gameObject); }

    void OnPress(bool isPressed) { if (isColliderEnabled && onPress != null) onPress(gameObject, isPressed); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
