/*
 * Activity tab button: Awake finds its cover and title children, and when an activity is assigned
 * the title sprite and button default color are set for activity ids 1 and 2, while other ids keep
 * the previous look.
 */
using UnityEngine;

public class ViewActivityItemBtn : MonoBehaviour {
	public ActivityVarItem curActivityItem = null;

	public GameObject closeBg;
	public UISprite title;

	void Awake()
	{
		closeBg = transform.gameObject.transform.Find("closeBg").gameObject;
		title = transform.gameObject.transform.Find("title").GetComponent<UISprite>();
	}

	public void SetCurActivityItem(ActivityVarItem item)
	{
		curActivityItem = item;
		SetTitleSp ();
	}
	public void CloseHardBg(bool isShow)
	{
		closeBg.SetActive (isShow);
	}
	public void SetTitleSp()
	{
		// SetCurActivityItem must run first, otherwise curActivityItem is still null here.
		if (curActivityItem.ActivityId == 2) {
			title.spriteName = "602";
			transform.GetComponent<UIButton>().defaultColor = new Color(166/255f,131/255f,247/255f);
		} else if (curActivityItem.ActivityId == 1) {
			title.spriteName = "601";
			transform.GetComponent<UIButton>().defaultColor = new Color(91/255f,132/255f,220/255f);
		}
	}
	// Update is called once per frame
	void Update () {

	}
}
