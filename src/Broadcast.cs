/*
 * Shows queued text messages one at a time on a label with a backdrop, driven by Update each
 * frame. When nothing is showing, logic takes the oldest queued item, then hides the backdrop at
 * HIDE_ShowTime and frees the slot at MAX_ShowTime.
 */
using UnityEngine;
using System.Collections.Generic;
public class BroadcastItem
{
	public string text;
}

public class Broadcast : MonoBehaviour {
	List<BroadcastItem> list = new List<BroadcastItem>();
	public float HIDE_ShowTime = 2.8f;
	public float MAX_ShowTime = 3.0f;
	public BroadcastItem curItem;
	public float showTime;
	public UILabel lbl;
	public GameObject back;
	public static Broadcast instance = null;
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {

	}
	// Update is called once per frame
	void Update () {
		logic();
	}
	
	public void clearData(){
		list.Clear ();
	}
	public void addItem(BroadcastItem bi){
		list.Add (bi);
	}

	/// <summary>
	/// 逻辑
	/// </summary>
	public void logic(){
		if (curItem == null && list.Count > 0) {
			curItem = list[0];
			list.RemoveAt(0);
			showTime = 0;
			lbl.text = curItem.text;
			back.SetActive(true);
		}
        if (curItem != null)
        {
            showTime += Time.deltaTime;
            // With the defaults of 2.8 and 3.0, the backdrop hides at 2.8 s and the next message
            // starts 0.2 s later. The label text stays until the next message replaces it.
            if (showTime >= MAX_ShowTime)
            {
                curItem = null;
            }
            else if (showTime >= HIDE_ShowTime)
            {
                back.SetActive(false);
            }
        }
	}

	public void AddMessage(PlayerEvent mainRole, PlayerEvent targetRole) {
		BroadcastItem broadcastItem = new BroadcastItem ();
		broadcastItem.text = mainRole.name + "[" + mainRole.getTitle() + "]击杀了" + targetRole.name + "[" + targetRole.getTitle() +"]";

		list.Add(broadcastItem);
	}

}
