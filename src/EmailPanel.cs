/*
 * Runs the mailbox screen. It loads the stored emails, builds one EmailUiItem row per email inside
 * a scroll view, and shows the selected email's title, content and up to four reward slots in a
 * detail area. Rows report a selection by setting readingEmailItem, and the delete and accept
 * handlers act on that row. Deleting and claiming are sent to the server through NetManager first.
 * The local lists, the saved copy and the widgets change only in the reply callbacks, and only
 * when the reply's code is 0. curDeleteStatus carries the chosen kind of deletion from the button
 * click, through the confirm dialog, to the reply handler.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class EmailPanel : MonoBehaviour {

	public bool isTest = false;

	/// <summary>
	/// Loaded emails, kept in the same order as curEmailItems. Deletions remove from both lists, so
	/// saving curEmails matches what the list shows.
	/// </summary>
	private List<EmailItem> curEmails = new List<EmailItem>(); 
	private GameObject returnButton;
	private UIScrollView emailScrowView;
	private UILabel panelTitle;
	private GameObject acceptAllBtn;
	private GameObject deleteAllBtn;
	private UILabel emailTitle;
	private UILabel emailContent;
	
	private GameObject deleteBtn;
	private GameObject acceptBtn;
	private GameObject haveAccept;

	private GameObject rewardRoot;

	/// <summary>
	/// Row currently shown in the detail area, or null before any row is clicked.
	/// EmailUiItem.OnClickRead assigns it.
	/// </summary>
	public EmailUiItem readingEmailItem;

	/// <summary>
	/// Local position of the first row. Each later row sits 100 units lower, so index 2 lands at
	/// (13, 43, 0).
	/// </summary>
	private Vector3 firstEmailPosition = new Vector3 (13,243,0);
	private List<EmailUiItem> curEmailItems = new List<EmailUiItem>();

	UILabel diamoindLb;
	UILabel coinLb;

	private GameObject deleteTip;
	private GameObject trueScrollBar;
	private GameObject falseScrollBar;
	/// <summary>
	/// Set by OnClickDelete or OnClickDeleteAll just before the confirm dialog opens.
	/// GetDeleteEmailId and DeleteEmailLogic read it later.
	/// </summary>
	DeleteStatus curDeleteStatus;

	public enum DeleteStatus
	{
		deleteOneEmail,
		deleteAllEmail
	}

	/// <summary>
	/// Widget lookups happen in Awake so every cached reference exists before Start and before any
	/// button or row callback uses it.
	/// </summary>
	void Awake()
	{
		InitCompnents ();
	}

	// Use this for initialization
	void Start () {
		// Rows are built before the detail area is reset, because the no-selection text depends on
		// whether any emails were loaded; the scroll bar state then follows the row count.
		InitEmailList ();
		ChangeToNoEmailSelect ();
		RefreshFalseScoll ();

		coinLb.text = Singleton<UserDataManager>.Instance.CoinNum.ToString();
		diamoindLb.text = Singleton<UserDataManager>.Instance.DiamondNum.ToString();
	}
	
	// Update is called once per frame
	void Update () {
		// Only clears isTest when it is set; nothing else happens per frame.
		if (isTest) {
			isTest = false;
		}
	}

	/// <summary>
	/// Caches child widgets by hierarchy path, fills fixed button labels from LanguageManager and
	/// wires the click handlers. If a child path is absent, Find returns null and the chained call
	/// throws.
	/// </summary>
	void InitCompnents()
	{
		panelTitle = transform.Find ("TitleBg/panelTitle").GetComponent<UILabel> ();
		panelTitle.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("mail_box");
		acceptAllBtn = transform.Find ("emailBg/acceptAllButton").gameObject;
		deleteAllBtn = transform.Find ("emailBg/deleteAllButton").gameObject;
		deleteAllBtn.transform.Find ("Label").GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("delete_all");
		UIEventListener.Get (deleteAllBtn).onClick = OnClickDeleteAll;
		emailTitle = transform.Find ("emailBg/ContentBg/emailTitle").GetComponent<UILabel> ();
		emailContent = transform.Find ("emailBg/ContentBg/Content").GetComponent<UILabel> ();
		deleteBtn = transform.Find ("emailBg/ContentBg/deleteButton").gameObject;
		UIEventListener.Get (deleteBtn).onClick = OnClickDelete;
		acceptBtn = transform.Find ("emailBg/ContentBg/acceptButton").gameObject;
		acceptBtn.transform.Find ("Label").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("firstpay_get_reward");
		UIEventListener.Get (acceptBtn.gameObject).onClick = OnClickAccept;
		rewardRoot = transform.Find ("emailBg/ContentBg/RewardBg").gameObject;
		haveAccept = transform.Find ("emailBg/ContentBg/haveAccept").gameObject;
		haveAccept.transform.Find ("Label").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("card_reward_collected");
		emailScrowView = transform.Find ("emailBg/emailList/ScrowView").GetComponent<UIScrollView>();
		returnButton = transform.Find ("RetrunButton").gameObject;

		diamoindLb = transform.Find ("TitleBg/Num_diamond/diamond_label").GetComponent<UILabel> ();
		coinLb = transform.Find ("TitleBg/Num_gold/gold_label").GetComponent<UILabel> ();

		UIEventListener.Get (returnButton).onClick = CloseThis;

		deleteTip = transform.Find ("deleteTip").gameObject;

		deleteTip.transform.Find ("ok_button/Label").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("button_confirm");
		deleteTip.transform.Find ("cancel_button/Label").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("button_cancel");
		
		UIEventListener.Get (deleteTip.transform.Find ("ok_button").gameObject).onClick = OnClickSureDelete;
		// Cancel only hides the dialog; curDeleteStatus keeps its value until the next delete
		// click overwrites it.
		UIEventListener.Get (deleteTip.transform.Find ("cancel_button").gameObject).onClick = (obj)=>{
			deleteTip.SetActive(false);
		};

		trueScrollBar = transform.Find ("trueScrollBar").gameObject;
		falseScrollBar = transform.Find ("falseScrollBar").gameObject;
	}

	/// <summary>
	/// Replaces curEmails with the stored list and instantiates the row prefab once per email under
	/// the scroll view. An empty stored list adds no rows and leaves curEmailItems as it was.
	/// </summary>
	public void InitEmailList()
	{
		curEmails = Singleton<LocalEmailManager>.Instance.GetLocalEmail ();
		if (curEmails.Count > 0) {
			if (curEmailItems.Count > 0) {
				curEmailItems.Clear();
			}
			for(int i = 0;i<curEmails.Count;i++)
            {
				GameObject emailItem = NGUITools.AddChild (emailScrowView.gameObject, Resources.Load ("UIPanels/emailUiItem") as GameObject);
				emailItem.transform .localPosition = firstEmailPosition+ new Vector3(0,-100*i,0);
				EmailUiItem emailitem = emailItem.GetComponent<EmailUiItem>();
				// SetEmailData runs right after instantiation and before the row's Start, which
				// calls RefrshEmailUi and needs both the email and this panel.
				emailitem.SetEmailData(curEmails[i],this);
				curEmailItems.Add(emailitem);
			}
		}
	}

	#region  打开关闭界面按钮
	/// <summary>
	/// Pops this screen, asks the start screen to redraw its gold and diamond display, and raises
	/// the request-new-email event with no payload.
	/// </summary>
	public void CloseThis( GameObject obj )
	{
		UIManager.PopUI ();
		StartUIShow ();
		EventDispatcher.instance.InvokeEvent (EventNameList.eEventRequestNewEmail, null);
	}
	void StartUIShow()
	{
		GameObject startUi = UIManager.GetUI (UIType.UI_Start );
		// These checks let the refresh be skipped when the start screen or its LoginPanelManager
		// is absent.
		if (startUi) {
			LoginPanelManager lgpmgr = startUi.GetComponent<LoginPanelManager>();
			if (lgpmgr) {
				lgpmgr.showGoldAndDiamondUI(); 
			}
		}
	}
	#endregion

	#region "邮件列表增删改"

	/// <summary>
	/// 删除当前查看的邮件
	/// </summary>
	public void DeleteReadingEmail()
	{
		// Called from DeleteEmailLogic after the server confirms. It destroys the row, removes the
		// row and its email from both lists, closes the gap in the layout and saves.
		if (readingEmailItem != null) {
			Object.Destroy (readingEmailItem.gameObject);
			curEmailItems.Remove(readingEmailItem);
			curEmails.Remove(readingEmailItem.curEmailData);
			ResetEmailList ();

			SaveCurEmail();
		}
	}

	/// <summary>
	/// 删除全部邮件
	/// </summary>
	public void DeleteAllEmail()
	{
		// With no emails, nothing is destroyed or saved. Otherwise every row object is destroyed,
		// both lists are cleared and the empty list is saved.
		if (curEmails.Count > 0) {
			foreach (EmailUiItem emailItem in curEmailItems) {
				Destroy (emailItem.gameObject);
			}
			curEmails.Clear ();
			curEmailItems.Clear ();
			SaveCurEmail ();
		}
	}

	/// <summary>
	/// 刷新子物体的坐标，当数量变化之后
	/// </summary>
	public void ResetEmailList()
	{
		// Lays rows out again by their current list index. For example, after the second of three
		// rows is removed, the former third row moves from y = 43 to y = 143.
		if (curEmailItems.Count > 0) {
			for(int i = 0;i<curEmailItems.Count; i++)
			{
				curEmailItems[i].transform.localPosition = firstEmailPosition + new Vector3(0,-100*i,0);
			}
		}
	}

	/// <summary>
	/// 客户端保存现有的邮件列表
	/// </summary>
	public void SaveCurEmail()
	{
		// Read and claim flags are set on the same EmailItem objects held in curEmails, so they
		// are stored by this call.
		Singleton<LocalEmailManager> .Instance .SaveEmail (curEmails);
	}
	#endregion

	#region "刷新详情的显示"
	/// <summary>
	/// 无内容界面
	/// </summary>
	public void ChangeToNoEmailSelect()
	{
		// Hides every detail widget except the content label, which then works as a status line:
		// empty-mailbox text when curEmails is empty, otherwise a prompt to pick an email.
		emailTitle.gameObject.SetActive (false);
		deleteBtn.SetActive (false);
		rewardRoot.SetActive (false);
		acceptBtn.SetActive (false);
		haveAccept.SetActive (false);
		if (curEmails.Count <= 0) {
			emailContent.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("empty_email_box");
		} else {
			emailContent.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("select_an_email");
				}
	}

	public void ChangeToSelectEmail()
	{
		// Shows the detail widgets without filling them; haveAccept is left as it is.
		emailTitle.gameObject.SetActive (true);
		deleteBtn.SetActive (true);
		rewardRoot.SetActive (true);
		acceptBtn.SetActive (true);
	}

	/// <summary>
	/// The reward area and the accept button follow hasReward. For an email with a reward,
	/// hasReceive decides which one of haveAccept and acceptBtn is shown.
	/// </summary>
	public void RefreshEmailContent(EmailItem email)
	{
		emailTitle.gameObject.SetActive (true);
		deleteBtn.SetActive (true);
		bool hasReward = email.hasReward;
		rewardRoot.SetActive (hasReward);
		acceptBtn.SetActive (hasReward);
		if (hasReward) {
			haveAccept.SetActive (email.hasReceive);
			acceptBtn.SetActive (!email.hasReceive);
			}

		emailTitle.text = email.title;
		emailContent.text = email.content;

		if (email.hasReward) {
			// reward holds comma-separated id:count pairs. For example, "101:5,202:1" fills
			// Reward1 with item 101 labelled 5 and Reward2 with item 202 labelled 1. Pairs past
			// the fourth are ignored because there are four slots.
			string[] rewards = email.reward.Split(new char[]{','});
			int count = rewards.Length>4?4:rewards.Length;
			for(int i = 0;i<count;i++)
			{
				string[] propInfo = rewards[i].Split(new char[]{':'});
				int propId = int.Parse(propInfo[0]);
				// The count is displayed as the string text; it is not parsed.
				string propNum = propInfo[1];
				PropDicItem propItem = Singleton<PropDicDataManager>.Instance.getPropDicItemOfKey(propId);
				GameObject rewardItem = rewardRoot.transform.Find("Reward"+(i+1)).gameObject;
				rewardItem.SetActive(true);
				UISprite rewardSprite = rewardItem.transform.Find("Sprite").GetComponent<UISprite>();
				GameObject propNumObj = rewardItem.transform.Find("propNum").gameObject;
				GameObject pieceNumObj = rewardItem.transform.Find("pieceNum").gameObject;
				GameObject pieceIcon = rewardItem.transform.Find("pieceIcon").gameObject;
				rewardSprite.spriteName = propItem.propSprite;

				// The plain count label is hidden for propType 4, which uses pieceNum and
				// pieceIcon instead, and for items whose sprite is "weizhi".
				propNumObj.SetActive(propItem.propType != 4&&propItem.propSprite!="weizhi");
				pieceNumObj.SetActive(propItem.propType ==4);
				pieceIcon.SetActive(propItem.propType ==4);

				// Icons are sized 115 for propType 4, propType 6 and the "weizhi" sprite, and 92
				// for everything else.
				if(propItem.propType ==4)
				{
					pieceNumObj.GetComponent<UILabel>().text =  propNum;
					rewardSprite.height = 115;
					rewardSprite.width = 115;
				}
				else if(propItem.propType == 6)
				{
					propNumObj.GetComponent<UILabel>().text = propNum;
					rewardSprite.height = 115;
					rewardSprite.width = 115;
				}
				else
				{
					propNumObj.GetComponent<UILabel>().text =  propNum;
					if(rewardSprite.spriteName == "weizhi")
					{
						rewardSprite.height = 115;
						rewardSprite.width = 115;
					}
					else
					{
						rewardSprite.height = 92;
						rewardSprite.width = 92;
					}

				}
			}
			// Slots are numbered from 1, so the first unused slot is count + 1. With two rewards,
			// Reward3 and Reward4 are hidden; with four, none are.
			for(int i =count+1 ;i<=4 ;i++)
			{
				rewardRoot.transform.Find("Reward"+i).gameObject.SetActive(false);
			}
		}
	}
	#endregion

	#region "删除按钮相关方法"

	//点击删除单封邮件
	public void OnClickDelete( GameObject obj )
	{
		// Does nothing until a row is selected. Otherwise it records a single-email deletion and
		// opens the confirm dialog with matching text.
		if (readingEmailItem == null) {
			return;
		}
		curDeleteStatus = DeleteStatus.deleteOneEmail;
		deleteTip.transform.Find ("TextBg/Label").GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("whether_delete_this_email");
		deleteTip.SetActive (true);
	}

	//点击删除所有邮件
	public void OnClickDeleteAll( GameObject obj )
	{
		// An empty mailbox opens no dialog.
		if(curEmails.Count<=0)
		{
			return;
		}
		curDeleteStatus = DeleteStatus.deleteAllEmail;
		deleteTip.transform.Find ("TextBg/Label").GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID ("whether_delete_all_emails");
		deleteTip.SetActive (true);
	}

	//点击确认删除邮件
	public void OnClickSureDelete( GameObject obj )
	{	
		
		// The network check comes before the dialog is hidden, so without a connection the dialog
		// stays open and a tip is shown.
		if (DeviceHelper.isNetworkReady () == false) {
			Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("no_network_connection"), new Vector3 (0, GameConfigs.height / 10f * 2, 0), false);
			return ;
		}

		// The loading overlay stays up until DeleteEmailLogic turns it off.
		UIManager.showLoading (true);
		
		deleteTip.SetActive (false);
		JsonObject jsonUl = new JsonObject ();
		
		// mailIDs is either a single id or a comma-joined list, depending on curDeleteStatus.
		jsonUl.encode ("mailIDs", GetDeleteEmailId()); 
		jsonUl.encode ("channelID", Singleton<LocalEmailManager>.Instance.GetCurChanneliD());
		
		// Nothing local changes here; DeleteEmailLogic applies the deletion when the reply
		// arrives.
		string strResult = Singleton<NetManager> .Instance .call( NetConfig.HttpTaskType.HttpTaskType_Delete_Email, jsonUl, string.Empty, DeleteEmailLogic);
		
	}

	public void DeleteEmailLogic( NetData netData )
	{		
		// Loading is cleared first so it goes away on every reply. With null data or a nonzero
		// code, nothing else changes.
		UIManager.showLoading (false);
		
		if (netData != null && netData._data != null) {
			DeleteEmailDataBase tmpData = JsonMapper.ToObject<DeleteEmailDataBase> ( netData._data );
			if(tmpData.code == 0)
			{
				// Local deletion follows the same status that chose mailIDs. Afterwards the detail
				// area resets, since the shown email may be gone, and the scroll bar follows the
				// new row count.
				switch (curDeleteStatus) {
				case DeleteStatus.deleteAllEmail:
					DeleteAllEmail();
					break;
				case DeleteStatus.deleteOneEmail:
					DeleteReadingEmail();
					break;
				default:
					break;
				}
				ChangeToNoEmailSelect();
				RefreshFalseScoll();
			}
		}
		
	}

	#endregion
	
	#region “领取奖励相关方法”
	/// <summary>
	/// 领取当前这一封邮件的奖励
	/// </summary>
	/// <param name="obj">Object.</param>
	public void OnClickAccept( GameObject obj )
	{
		if (DeviceHelper.isNetworkReady () == false) {
			Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("no_network_connection"), new Vector3 (0, GameConfigs.height / 10f * 2, 0), false);
			return ;
		}
		// The claim is refused locally when a shown slot uses the "weizhi" sprite, when the reward
		// area is hidden, or when this client's version is below lastGetRewardVersion. For
		// example, "1.2.3" against "1.3.0" gives 123 - 130 = -7, so the update-client tip appears.
		// An empty lastGetRewardVersion returns 1 and does not block.
		if(isHaveWeiZhi()||CompareVersion(Application.version,readingEmailItem.curEmailData.lastGetRewardVersion )<0)
		{
			Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("email_reward_update_client"), new Vector3 (0, GameConfigs.height / 10f * 2, 0), false);
			return;
		}
		UIManager.showLoading (true);
		JsonObject jsonUl = new JsonObject ();
		
		// The request carries the client version, the selected email's id and the channel;
		// GetRewardLogic handles the reply.
		jsonUl.encode ("version", Application.version);
		jsonUl.encode ("mailID", readingEmailItem.curEmailData.id);
		jsonUl.encode ("channelID", Singleton<LocalEmailManager>.Instance.GetCurChanneliD()); 
		
		string strResult = Singleton<NetManager> .Instance .call( NetConfig.HttpTaskType.HttpTaskType_Get_Email_Reward, jsonUl, string.Empty, GetRewardLogic);
	}

	public void GetRewardLogic( NetData netData )
	{
		// Loading is cleared on every reply, before the result is checked.
		UIManager.showLoading (false);

		if (netData != null && netData._data != null ) {

			GetEmainRewardDataBase rewardData = JsonMapper.ToObject<GetEmainRewardDataBase> (netData._data);
			if(rewardData.code == 0)
			{
				FentaRel.TKEventOfValue("TKE_EMAIL_REWARD_RECEIVED", rewardData.data.mailID.ToString());
				if(readingEmailItem != null)
				{
					// Marks the shared EmailItem as claimed, so the later save, detail redraw and
					// row redraw all see it.
					readingEmailItem.curEmailData.hasReceive = true;
				}
				Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("get_email_reward_success"), new Vector3 (0, GameConfigs.height / 10f * 2, 0), false);
				// changeValue drives both the stored prop strings and the list of granted items
				// walked below.
				Singleton<PropVarDataManger>.Instance.RefreshAllPropStr(rewardData.data.changeValue);
				List<PropVarDataItem> rewards=  Singleton<PropVarDataManger>.Instance.GetPropItemsFromPropStr(rewardData.data.changeValue);
				for(int i =0;i<rewards.Count;i++)
				{
					PropVarDataItem vardItem = rewards[i];
					PropDicItem dicPropItem = vardItem.GetPropDicItem();
					if(dicPropItem!=null)
					{
						// A granted propType 4 item is mapped through SkinHeroPieceDicManager to a
						// skin id, which is flagged as new. A propType 6 item uses its own prop id
						// as the skin id, and that skin is also unlocked when the id is nonzero.
						if(dicPropItem.propType == 4)
						{
							Singleton<HeroSkinManager>.Instance.SetHeroSkinNew(Singleton<SkinHeroPieceDicManager>.Instance.GetSkinHeroPieceDicItemOfPieceId(dicPropItem.propId).skinId);
						}
						else if(dicPropItem.propType == 6)
						{
							int skinId = dicPropItem.propId;
							if(skinId != 0)
							{	
								Debugger.LogError("vardItem.propIdvardItem.propId====="+dicPropItem.propId);
								 Singleton<UserDataManager>.Instance.setUnlockSkinId(skinId,true);
							}
							Singleton<HeroSkinManager>.Instance.SetHeroSkinNew(dicPropItem.propId);
						}

					}
				}
				

				// finalValue is loaded into PropVarDataManger before the coin and diamond items
				// are read from it.
				List<PropVarDataItem> propList = Singleton<PropVarDataManger>.Instance.InitDataFromHttp40(rewardData.data.finalValue);
				
				
				PropVarDataItem curPropCoin = Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId(ActivityConstant.PROP_COIN_ID);
				// UserDataManager, the home-screen event and this panel's labels are updated only
				// when a total differs, so an unchanged coin or diamond count fires nothing.
				if (curPropCoin != null && curPropCoin.propNum != Singleton<UserDataManager>.Instance.CoinNum) {						
					Singleton<UserDataManager>.Instance.CoinNum = curPropCoin.propNum;
					EventDispatcher.instance.InvokeEvent (EventNameList.eEventRefreshHomeGlodAndDiamond, null);
					RefreshCoinAndDiamondNum();
				}
				
				PropVarDataItem curPropQuanlity = Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId(ActivityConstant.PROP_DIAMOND_ID);
				if (curPropQuanlity != null && curPropQuanlity.propNum != Singleton<UserDataManager>.Instance.DiamondNum) {						
					Singleton<UserDataManager>.Instance.DiamondNum = curPropQuanlity.propNum;
					EventDispatcher.instance.InvokeEvent (EventNameList.eEventRefreshHomeGlodAndDiamond, null);
					RefreshCoinAndDiamondNum();

				}
				// Saved after hasReceive is set, so a reopened mailbox keeps the reward marked as
				// claimed.
				SaveCurEmail();

				// The detail redraw shows haveAccept in place of the accept button, and the row
				// redraw removes its reward badge.
				RefreshEmailContent(readingEmailItem.curEmailData);
				readingEmailItem.RefrshEmailUi();
			}
			else
			{
				// Known failure codes map to tips: -1008 to email_not_exist, -1009 to
				// email_reward_update_client and -1010 to reward_not_exist. Other codes show
				// nothing.
				switch(rewardData.code)
				{
				case -1008:
					{
						Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("email_not_exist"), new Vector3 (0, GameConfigs.height / 10f * 2, 0), false);
						break;
					}
				case -1009:
					{
						Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("email_reward_update_client"), new Vector3 (0, GameConfigs.height / 10f * 2, 0), false);
						break;
					}
				case -1010:
					{
						Singleton<TipsManager>.Instance.showTipOnce (Singleton<LanguageManager>.Instance.getLanguageByTID ("reward_not_exist"), new Vector3 (0, GameConfigs.height / 10f * 2, 0), false);
						break;
					}
				default:
					break;
				}
				
				
			}
		}
	}

	#endregion
	/// <summary>
	/// Removes the dots from both versions, reads them as integers and returns the difference. For
	/// example, "1.4.0" against "1.3.9" gives 140 - 139 = 1. An empty or null version2 returns 1.
	/// Any other text that isn't digits and dots makes int.Parse throw.
	/// </summary>
	public int CompareVersion( string version1,string version2 )
	{
		if(string.IsNullOrEmpty(version2))
		{
			return 1;
		}
		int v1 = int.Parse(version1.Replace(".",""));
		int v2 = int.Parse(version2.Replace(".",""));
		return v1-v2;
	}
	/// <summary>
	/// Copies UserDataManager's coin and diamond counts into this panel's header labels.
	/// </summary>
	public void RefreshCoinAndDiamondNum()
	{
		
		int curCoin = Singleton<UserDataManager>.Instance.CoinNum;
		int curDiamond = Singleton<UserDataManager>.Instance.DiamondNum;
		
		diamoindLb.text = curDiamond.ToString();
		coinLb.text = curCoin.ToString();
	}
	/// <summary>
	/// For a single deletion, returns the selected email's id as text, for example "7". For
	/// delete-all, joins every id with commas and strips the trailing one, so ids 3, 5 and 9 give
	/// "3,5,9"; an empty list gives an empty string.
	/// </summary>
	public string GetDeleteEmailId()
	{
		string tmpReturn = string.Empty;
		//单封邮件
		if(curDeleteStatus == DeleteStatus.deleteOneEmail)
		{
			tmpReturn += readingEmailItem.curEmailData.id;
		}
		//多封邮件
		else
		{
			foreach(EmailItem tmpItem in curEmails)
			{
				tmpReturn += tmpItem.id + ",";
			}
			if(tmpReturn != string.Empty)
			{
				tmpReturn = tmpReturn.Remove(tmpReturn.Length-1,1);
			}
		}

		return tmpReturn;
	}

	public void RefreshFalseScoll()
	{
		// falseScrollBar is shown while there are fewer than five rows and hidden from five rows
		// on; trueScrollBar is not changed here.
		falseScrollBar.SetActive (curEmailItems.Count < 5);
	}


	/// <summary>
	/// Returns true when the reward area is hidden or any active slot's sprite is named "weizhi",
	/// and false otherwise. OnClickAccept refuses the claim when it returns true.
	/// </summary>
	public bool isHaveWeiZhi()
	{

		if(rewardRoot.activeSelf)
		{
			for( int i = 1 ; i <= 4 ;i++)
			{
				GameObject rewardItem = rewardRoot.transform.Find("Reward"+i).gameObject;
				if(rewardItem.activeSelf)
				{
					UISprite rewardSprite = rewardItem.transform.Find("Sprite").GetComponent<UISprite>();
					if(rewardSprite.spriteName == "weizhi")
					{
						return true;
					}
				}
			}
		}
		else
		{
			return true;
		}
		return false;
	}
	
}
