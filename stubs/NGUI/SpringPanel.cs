// Stand-in for NGUI's SpringPanel (NGUI can't be had here): moves a panel's object toward a target
// position frame by frame, as a spring of the given strength, shifting the panel's clip offset the
// other way so the clip region stays put while the content moves.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    void Update()
    {
        Vector3 before = transform.localPosition;
        // NGUI's spring: each millisecond closes strength/1000 of the distance left.
        float amount = 1f - Mathf.Pow(1f - Mathf.Clamp01(strength * 0.001f), Mathf.Round(Time.unscaledDeltaTime * 1000f));
        Vector3 after = Vector3.Lerp(before, target, amount);
        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset -= (Vector2)(after - before);
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}
