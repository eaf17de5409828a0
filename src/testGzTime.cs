/*
 * Measures a manually triggered interval: setting runStart stamps the start in DateTime ticks, and
 * setting runEnd stamps the end, then logs both values and the item's difference string.
 */
using System;
using UnityEngine;

public class testGzTime : MonoBehaviour
{
    GzTimeItem ti = new GzTimeItem();
    public bool runStart = false;
    public bool runEnd = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (runStart)
	    {
            runStart = false;
            ti.startTime = DateTime.Now.Ticks;
	    }
	    if (runEnd)
	    {
            runEnd = false;
            ti.endTime = DateTime.Now.Ticks;
            Debug.LogError(ti.startTime + ":" + ti.endTime);
            Debug.LogError(ti.getDiffTimeStr());

	    }
	}
}
