// Stand-in for NGUI's UIPlayTween (NGUI can't be had here): a tap on its object plays the tweens on
// its target (its own object when none is set; with includeChildren, the target's children's too).
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public bool includeChildren;

    void OnClick() { if (enabled) Play(true); }

    public void Play(bool forward)
    {
        GameObject go = tweenTarget == null ? gameObject : tweenTarget;
        if (!go.activeInHierarchy) return;
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
        foreach (UITweener tw in tweens) tw.Play(forward);
    }
}
