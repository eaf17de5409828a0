/*
 * Wraps one GameObject of an exploded-view animation, remembering its starting local position, its
 * nesting depth and whether it began active. checkPostionOfItem asks MainAnchor for a far-off
 * corner point, SetEffectPosition moves the object there, and runEffect tweens it back to its
 * start over ExplodedSystem.effectTime. runEffectOfAll replays the tween from wherever the object
 * is, staggered by depth, and recurses into ExplodedGroup children.
 */
using UnityEngine;
using System.Xml.Serialization;


public class ExplodedItem {


    public Vector3 origin;
    public Vector3 effectOrigin;
    public int layerIndex;

    public GameObject go;

    public bool defaultShow;





    public ExplodedItem(GameObject _go, int _layerIndex) {
        this.go = _go;
        this.layerIndex = _layerIndex;
        // Captured once at construction, so this is the place every tween returns the object to.
        this.origin = go.transform.localPosition;
        this.defaultShow = go.activeSelf;
    }

    public string getItemMessage() {
        string result = string.Empty;
        result = getSpead() + "物体" + go.name + "所在层级为" + layerIndex
             + "从"+effectOrigin.ToString()+"位置 移到" + origin.ToString();
        return result;
    }
    public virtual string getMessage() {
        return getItemMessage();
    }

    public string getSpead() {
        string s = "\t";
        string result = string.Empty;
        // One tab per layer indents log lines by depth; layerIndex 2 gives two tabs.
        for (int i = 0; i < layerIndex;i++ ) {
            result += s;
        }
        return result;
    }


    public void checkPostionOfItem() {
        effectOrigin = MainAnchor.instance.getPositionOfGameObject(go);
    }
    public void SetEffectPositionItem() {
        // Objects that start inactive are not moved, so their tween begins from their current
        // position.
        if (defaultShow) {
            go.transform.localPosition = effectOrigin;
        }
    }
    public virtual void checkPosition() {
        checkPostionOfItem();
    }
    public virtual void SetEffectPosition() {
        SetEffectPositionItem();
    }



    public TweenPosition getTweenPosition() {
        TweenPosition tp = this.go.GetComponent<TweenPosition>();
        if (tp == null) {
            tp = go.AddComponent<TweenPosition>();
        }
        return tp;
    }
    public void runEffect() {
        checkPostionOfItem();
        SetEffectPosition();
        getTweenPosition().from = go.transform.localPosition;
        getTweenPosition().to = this.origin;
        getTweenPosition().duration = ExplodedSystem.instance.effectTime;
        EventDelegate.Add(getTweenPosition().onFinished, new EventDelegate.Callback(Over));
        getTweenPosition().ResetToBeginning();
        if (defaultShow) {
            go.SetActive(true);
        }
        getTweenPosition().PlayForward();
    }
    public virtual void Over() {
   
    }
    public void runEffectOfAll() {
        getTweenPosition().from = go.transform.localPosition;
        getTweenPosition().to = this.origin;
        getTweenPosition().duration = ExplodedSystem.instance.effectTime;
        // Removing Over means the finish callback does not fire for this staggered replay.
        EventDelegate.Remove(getTweenPosition().onFinished, new EventDelegate.Callback(Over));
        // Deeper layers start later: with delayTime 0.25 and layerIndex 2 the tween waits 0.5
        // seconds.
        getTweenPosition().delay = ExplodedSystem.instance.delayTime * layerIndex;
        getTweenPosition().ResetToBeginning();
        if (defaultShow) {
            go.SetActive(true);
        }
        getTweenPosition().PlayForward();
        if (this is ExplodedGroup) {
            ExplodedGroup g = (ExplodedGroup)this;
            for (int i = 0; i < g.all.Count; i++) {
                g.all[i].runEffectOfAll();
            }
        }
    }
}
