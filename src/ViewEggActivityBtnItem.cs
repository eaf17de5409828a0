/*
 * Egg activity tab button: Awake caches its child labels and sprites and sets a localized title,
 * SetCurBtnDesc fills both name labels with the box's localized name, and SetBtnSp switches
 * between the normal and highlighted state.
 */
using UnityEngine;

public class ViewEggActivityBtnItem : MonoBehaviour {

	public int panelType{ get ; set ;}
	public UISprite btnSp;
	public UILabel normalBtnName;
	public UILabel lightBtnName;
	public UILabel btnTitle;
	public GameObject chooseSp;
	public UISprite cornerSp;

	public BoxEggActivityVarItem boxEggActivityVarItem = new BoxEggActivityVarItem ();
	void Awake()
	{
		btnSp = transform.GetComponent<UISprite> ();
		normalBtnName = transform.Find ("normalbtnName").GetComponent<UILabel> ();
		lightBtnName = transform.Find ("lightbtnName").GetComponent<UILabel> ();
		btnTitle = transform.Find ("title").GetComponent<UILabel> ();
		btnTitle.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("limit");
		chooseSp = transform.Find ("chooseSp").gameObject;
		cornerSp = transform.Find ("cornerSp").GetComponent<UISprite> ();
	}
	public void SetCurBtnDesc(BoxEggActivityVarItem dicSys)
	{
		boxEggActivityVarItem = dicSys;
		normalBtnName.text = Singleton<LanguageManager>.Instance.getLanguageByTID (dicSys.GetBoxLimitDicItem().boxName);
		lightBtnName.text = Singleton<LanguageManager>.Instance.getLanguageByTID (dicSys.GetBoxLimitDicItem().boxName);
		// The corner badge shows only when boxTitle differs from the compared literal; the title
		// label ends up hidden in both branches.
		if(dicSys.GetBoxLimitDicItem().boxTitle != "无")
		{
			btnTitle.gameObject.SetActive(false);
			cornerSp.gameObject.SetActive(true);

		}
		else
		{
			btnTitle.gameObject.SetActive(false);
			cornerSp.gameObject.SetActive(false);
		}

	}

	public void SetBtnSp(bool isChoose)
	{
		// Exactly one of the two name labels is active at a time, and the choose marker follows
		// the highlighted one.
		if (isChoose) {
			lightBtnName.gameObject.SetActive (true);
			normalBtnName.gameObject.SetActive (false);
			chooseSp.SetActive (true);
		} else {
			lightBtnName.gameObject.SetActive (false);
			normalBtnName.gameObject.SetActive (true);
			chooseSp.SetActive (false);
		}	
	}
	
}
