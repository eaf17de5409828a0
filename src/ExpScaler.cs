/*
 * Scales this object to a 1136×640 reference using the smaller axis ratio and pins it near the
 * top, 18 scaled units plus 5 below the edge.
 */
using UnityEngine;

public class ExpScaler : MonoBehaviour {
    public ExpScaler()
    { }

	// Use this for initialization
	void Start ()
    {
		float targetWidth = GameConfigs.width;
		float targetHeight = GameConfigs.height;

		float ratioW = targetWidth / 1136;
		float ratioH = targetHeight / 640;
		float ratio = Mathf.Min(ratioW, ratioH);

		transform.localScale = new Vector3(ratio, ratio, transform.localScale.z);
		transform.localPosition = new Vector3(0, targetHeight / 2 - 18 * ratio - 5, transform.localPosition.z);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
