/*
 * Maps a GameObject to the nearest of the anchor objects in list and turns that anchor's index
 * into a far-off corner point, offset by ExplodedSystem.instance.defaultPosition.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainAnchor : MonoBehaviour {
    public List<GameObject> list = new List<GameObject>();

    public int LEFT_TOP;
    public int LEFT_BOTTOM = 1;
    public int RIGHT_TOP = 2;
    public int RIGHT_BOTTOM = 3;

    public static MainAnchor instance;

	// Use this for initialization
	void Start () {
        instance = this;
	}

    // Update is called once per frame
    void Update () {
	
	}
    /// <summary>
    /// Returns the index of the closest anchor by 2D distance, ignoring z; a tie keeps the earlier
    /// index, and an empty list gives -1.
    /// </summary>
    public int getNeedType(GameObject go) {
        int return_index = -1;
        float perent = -1f;

        for (int i = 0; i < list.Count; i++) {
            float temp = Vector2.Distance(go.transform.position, list[i].gameObject.transform.position);
            if (return_index == -1) {
                return_index = i;
                perent = temp;
            }
            else if (temp < perent) {
                return_index = i;
                perent = temp;
            }
        }
        return return_index;
    }

    /// <summary>
    /// Index order in list must match the corner constants; with defaultPosition 2000, index 3
    /// gives (2000, -2000, 0), while -1 or any unmatched index gives the zero vector.
    /// </summary>
    public Vector3 getPositonOfPositionType(int positionType) {
        int x = ExplodedSystem.instance.defaultPosition;
        Vector3 ret = new Vector3();
        if (positionType == this.LEFT_TOP) {
            ret.x = -x;
            ret.y = x;
        }
        else if (positionType == this.LEFT_BOTTOM) {
            ret.x = -x;
            ret.y = -x;
        }
        else if (positionType == this.RIGHT_TOP) {
            ret.x = x;
            ret.y = x;
        }
        else if (positionType == this.RIGHT_BOTTOM) {
            ret.x = x;
            ret.y = -x;
        }
        return ret;
    }

    public Vector3 getPositionOfGameObject(GameObject go) {
        int temp_index = getNeedType(go);
        return getPositonOfPositionType(temp_index);
    }
}
