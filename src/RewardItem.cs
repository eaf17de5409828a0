/*
 * Shows one reward entry: Awake finds the border, icon and name children by name, and
 * SetPropGirdItem later fills the icon sprite and a "name x count" caption from the grid item's
 * dictionary entry.
 */
using UnityEngine;

public class RewardItem : MonoBehaviour {

	private UISprite itemBord;
	private UISprite itemIcon;
	private UILabel itemName;

	private PropDicItem propItem;

	// Use this for initialization
	void Awake () 
	{
		InitComponent ();
	}
	void Start(){

	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void InitComponent()
	{
		itemBord = transform.Find ("ItemBord").GetComponent<UISprite>();
		itemIcon = transform.Find ("ItemIcon").GetComponent<UISprite>();
		itemName = transform.Find ("ItemName").GetComponent<UILabel>();
	}

	public void SetPropGirdItem(RewardGirdItem girdItem)
	{
		PropDicItem item = girdItem.GetPropDicItem();
		// A missing dictionary entry leaves the previous icon and text in place.
		if (item == null) return;
		int num = girdItem.propNum;
		
		propItem = item;
		
		itemIcon.spriteName = item.propSprite;
		itemIcon.MakePixelPerfect();
		itemName.text = item.propName + "x" + num;
	}

}
