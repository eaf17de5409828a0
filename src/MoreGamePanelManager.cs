/*
 * Lists other games in a scrolling grid built from a JSON array supplied by DeviceHelper. Start
 * parses the array into _familyGameData, then builds one prefab item per entry. Each item is named
 * by its list index, so a button click maps back to its entry through the parent's name. Each item
 * shows a title, a subtitle, an icon loaded from a file, an optional red dot, and either an open
 * or a download button depending on whether the game is installed. Regaining focus reparses the
 * data and rebuilds the grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class MoreGamePanelManager : MonoBehaviour
{

	public UIButton closeBtn;

	public UILabel titleLabel;

    public UIGrid grid;

    List<GameObject> itemList = new List<GameObject>();

	List<innerPushGameData> _familyGameData =  new List<innerPushGameData>();

    // Use this for initialization
    void Start()
    {
        // initData must run first, because refreshScrollView reads _familyGameData and returns
        // early when it is empty.
        initData();
        initUI();
    }

	private void initData(){
		Debugger.Log("innerPush FamilyGamesData 1 ");
		string str = DeviceHelper.getFamilyGamesData();
		JsonData jo = JsonMapper.ToObject(str);
		// A reply that is not a JSON array leaves the list empty.
		if(jo.IsArray){
			for(int i=0; i < jo.Count; i++){
				Debugger.Log("log :"+ jo[i].ToJson());
				// Each element is turned back into JSON text so it can be mapped onto
				// innerPushGameData.
				innerPushGameData data = JsonMapper.ToObject<innerPushGameData>(jo[i].ToJson());
				if(data != null){
					_familyGameData.Add(data);
				}
			}
		}
		Debugger.Log("innerPush FamilyGamesData 2 ");
	}

	private void initUI(){
		titleLabel.text = LanguageManager.Instance.getLanguageByTID ("more_games");
		Debugger.Log("innerPush initUI 1");
		refreshScrollView ();
		Debugger.Log("innerPush initUI 2");
	}

	//动态添加item
	void refreshScrollView()
	{
		Debugger.Log("innerPush initScrollView 1");
		if(grid == null) return;
		if(_familyGameData.Count == 0)
			return;
		Debugger.Log("innerPush initScrollView 2");
		for (int i = 0; i < _familyGameData.Count; i++)
		{
			innerPushGameData sg = _familyGameData[i];
			GameObject gridItem = NGUITools.AddChild(grid.gameObject, Resources.Load("prefab/UI/game") as GameObject);
			itemList.Add(gridItem);
			// The click handlers parse this index name back into a list position, and
			// refreshReddot uses it to find the items to destroy.
			gridItem.name = i.ToString();
			var downloadBtn = (UIButton)null;
			var openBtn = (UIButton)null;
			var titleLabel = (UILabel)null;
			var subTitleLabel = (UILabel)null;
			var downloadLabel = (UILabel)null;
			var openLabel = (UILabel)null;
			var icon = (UITexture)null;
			var redDot = (GameObject)null;
			if (gridItem.transform.FindChild("download")) {
				downloadBtn = gridItem.transform.FindChild ("download").GetComponent<UIButton>();
			}
			if (gridItem.transform.FindChild("open")) {
				openBtn = gridItem.transform.FindChild ("open").GetComponent<UIButton>();
			}
			if (gridItem.transform.FindChild("Label")) {
				titleLabel = gridItem.transform.FindChild ("Label").GetComponent<UILabel>();
			}
			if(gridItem.transform.FindChild("Label2")){
				subTitleLabel = gridItem.transform.FindChild ("Label2").GetComponent<UILabel>();
			}
			if(downloadBtn && downloadBtn.transform.FindChild("Label")){
				downloadLabel = downloadBtn.transform.FindChild ("Label").GetComponent<UILabel>();
			}
			if(openBtn && openBtn.transform.FindChild("Label")){
				openLabel = openBtn.transform.FindChild ("Label").GetComponent<UILabel>();
			}
			if(gridItem.transform.FindChild("icon")){
				icon = gridItem.transform.FindChild ("icon").GetComponent<UITexture>();
			}
			if(gridItem.transform.FindChild("redot")){
				redDot = gridItem.transform.FindChild ("redot").gameObject;
			}
			Debugger.Log("innerPush image :"+ sg.icon_image_path);
			// The icon loads asynchronously; the texture is left unchanged if loading fails.
			StartCoroutine (initItemImage (icon, sg.icon_image_path));
			Debugger.Log("----------- "+sg.title);
			titleLabel.text = sg.title;
			subTitleLabel.text = sg.subtitle;
			downloadLabel.text = LanguageManager.Instance.getLanguageByTID ("download");
			openLabel.text = LanguageManager.Instance.getLanguageByTID ("open");
			UIEventListener.Get (downloadBtn.gameObject).onClick = openFamilyGamesClick;
			UIEventListener.Get (openBtn.gameObject).onClick = downloadFamilyGamesClick;
			// show_card_red_dot is a numeric string, and only 1 shows the dot.
			int isRed = int.Parse(sg.show_card_red_dot);
			if(isRed == 1){
				redDot.SetActive(true);
			} else {
				redDot.SetActive(false);
			}
			// The game counts as installed when either check finds it, by package name or by its
			// JSON description; installed games show only the open button.
			if(DeviceHelper.isAppExsit(sg.pkg_name) || DeviceHelper.isApplicationExsit(sg.getJsonString())){
				downloadBtn.gameObject.SetActive(false);
				openBtn.gameObject.SetActive(true);
			} else {
				downloadBtn.gameObject.SetActive(true);
				openBtn.gameObject.SetActive(false);
			}
		}

	}

	IEnumerator initItemImage(UITexture uiTexture, string path)
	{
		WWW www = new WWW("file://" + path);
		yield return www;
		if (www != null && String.IsNullOrEmpty(www.error))
		{
			uiTexture.mainTexture = www.texture;
		}

	}

	//打开插屏游戏
	private void openFamilyGamesClick(GameObject obj)
	{
		Debugger.Log ("innerPush openFamilyGamesClick");
		// The button's parent is the grid item, whose name is its index; indexes beyond the
		// current list are ignored.
		int index = int.Parse(obj.transform.parent.name);
		if(index < _familyGameData.Count){
			string jsonStr = _familyGameData[index].getJsonString();
			DeviceHelper.clickFamilyGames(jsonStr);
		}
	}
	
	//下载插屏游戏
	private void downloadFamilyGamesClick(GameObject obj){
		Debugger.Log ("innerPush downloadFamilyGamesClick");
		int index = int.Parse(obj.transform.parent.name);
		if(index < _familyGameData.Count){
			string jsonStr = _familyGameData[index].getJsonString();
			DeviceHelper.clickFamilyGames(jsonStr);
		}
	}

	//关闭窗口
	public void closeWindow(){
		// The login panel's inner push display is refreshed before this panel is popped.
		Debugger.Log ("innerPush closeWindow");
		GameObject startUI = UIManager.GetUI (UIType.UI_Start);
		if(startUI){
			LoginPanelManager logDM = startUI.GetComponent<LoginPanelManager>();
			if(logDM){
				logDM.refreshInnerPushUI();
			}
		}
		UIManager.PopUI();
	}

	void OnApplicationFocus(bool isFocus)
	{
		// Each time the app regains focus, the data is reparsed and the grid rebuilt; losing focus
		// only logs.
		if (isFocus) {
			Debugger.Log ("focus is true");
			refreshReddot ();
		} else {
			Debugger.Log ("focus is false");
		}
	}

	void refreshReddot(){
		// The list is cleared first so entries from the previous parse do not remain.
		_familyGameData.Clear ();
		string str = DeviceHelper.getFamilyGamesData();
		JsonData jo = JsonMapper.ToObject(str);
		if(jo.IsArray){
			for(int i=0; i < jo.Count; i++){
				Debugger.Log("log :"+ jo[i].ToJson());
				innerPushGameData data = JsonMapper.ToObject<innerPushGameData>(jo[i].ToJson());
				if(data != null){
					_familyGameData.Add(data);
				}
			}
		}
		if(grid){
			for(int i=0; i < grid.transform.childCount;i++){
				// Items are looked up by their index names, 0 to childCount-1.
				Destroy(grid.transform.FindChild(i.ToString()).gameObject);
			}
			StartCoroutine(refreshUIScrollView());
		}
	}

	IEnumerator refreshUIScrollView() {
		// Destroy takes effect at the end of the frame, so this yield lets the old items go before
		// the new ones are added and positioned.
		yield return new WaitForSeconds (0f);
		refreshScrollView ();
		// The grid's parent must carry a UIScrollView and a UIPanel. The view is reset, dragged,
		// moved to y -50 and its clip offset zeroed before the grid repositions.
		UIScrollView tmpScrollView = grid.transform.parent.GetComponent<UIScrollView> ();
		tmpScrollView.ResetPosition ();
		tmpScrollView.SetDragAmount (1.0f, 0.0f, true);
		tmpScrollView.transform.localPosition = new Vector3 (0,-50f, 0f);
		tmpScrollView.transform.transform.GetComponent<UIPanel> ().clipOffset = new Vector2 (0f,0f);
		grid.repositionNow = true;
		grid.Reposition (); 
	}
}
