/*
 * Drives the exploded-view demo from Inspector checkboxes. Start publishes the component as the
 * static instance, which ExplodedItem and MainAnchor read for timing and offset values, and builds
 * one ExplodedGroup rooted at targetObject at layer 0. Each Update turns a ticked flag back off
 * and forwards one action to that group.
 */
using UnityEngine;

public class ExplodedSystem : MonoBehaviour {

    public Vector3 diffVector3 = new Vector3(10, 10, 10);
    /// <summary>
    /// Corner distance used by MainAnchor: with 2000 the top-left point is (-2000, 2000, 0).
    /// </summary>
    public int defaultPosition = 2000;
    public GameObject targetObject;

    public static ExplodedSystem instance;

    public GameObject mainAnchor;

    public float effectTime = 1.0f;
    /// <summary>
    /// Seconds of extra delay added per layer in runEffectOfAll.
    /// </summary>
    public float delayTime = 0.25f;
    public bool check = false;
    public bool printFlag;

    public ExplodedGroup group;

    public bool checkPosition;

    public bool runEffectOfInit;

    public bool hideAll;

    public bool runEffectOfPlay;

    public bool runEffectOfPlayAll;

    public bool clearFlag;

    public bool onkeyPlay;

	void Start () {
        instance = this;
        initThis();
	}
    public void initThis() {
        // A new group captures each object's current local position as its origin, so rebuilding
        // while objects are displaced makes those displaced spots the new return targets.
        group = new ExplodedGroup(targetObject, 0);
        group.clear();
    }

	// Update is called once per frame
	void Update () {
        if (check) {
            check = false;
            checkLogic();
        }
        if (printFlag) {
            printFlag = false;
            printFlagLogic();
        }





        if (checkPosition) {
            checkPosition = false;
            checkEffectPosition();
        }

        if (runEffectOfInit) {
            runEffectOfInit = false;
            runEffectOfInitLogic();
        }

        if (hideAll) {
            hideAll = false;
            hideAllLogic();
        }


        if (runEffectOfPlay) {
            runEffectOfPlay = false;
            runEffectOfPlayLogic();
        }

        if (runEffectOfPlayAll) {
            runEffectOfPlayAll = false;
            runEffectOfPlayAllLogic();
        }


        if (clearFlag) {
            clearFlag = false;
            clearFlagLogic();
        }

        if (onkeyPlay) {
            onkeyPlay = false;
            onkeyPlayLogic();
        }

	}

    public void checkLogic() {
        group.checkLogic();
    }
    public void printFlagLogic() {
        Debug.LogError(group.getMessage());
    }

    public void checkEffectPosition() {
        group.checkPosition();
    }

    public void runEffectOfInitLogic() {
        group.SetEffectPosition();
    }


    public void runEffectOfPlayLogic() {
        group.runEffect();
    }
    public void hideAllLogic() {
        group.hideAllLogic();
    }
    public void clearFlagLogic() {
        initThis();
    }

    public void runEffectOfPlayAllLogic() {
        group.runEffectOfAll();
    }

    /// <summary>
    /// Runs the group's check, hide and play steps in that order within one frame.
    /// </summary>
    public void onkeyPlayLogic() {
        group.checkLogic();
        group.hideAllLogic();
        group.runEffect();
    }
}
