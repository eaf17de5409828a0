using UnityEngine;

/// <summary>
/// Sets the render queue of the shared material, which affects every renderer using that material.
/// </summary>
public class ControlModelLayer : MonoBehaviour {
    public bool isSet = false;
    public int LayerNums = 3300;
	// Use this for initialization
	void Start () 
	{
        // Applied once at Start; later changes to LayerNums are not reapplied.
        gameObject.GetComponent<Renderer>().sharedMaterial.renderQueue = LayerNums;
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (isSet)
        {
            isSet = false;
        }
	}
}
