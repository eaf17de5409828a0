/*
 * Runs the hero selection panel: on Awake it loads the skill table, builds a filtered and sorted
 * list of hero skin systems, and starts a coroutine that adds one head per 0.01 s into a
 * three-column grid inside the scroll view. RefreshHeroSkillData fills the detail side (portrait,
 * HP, skill icons and texts, and which of the select, get and composite controls show) and stores
 * showSkinData, which SureButtonClick and SynthesisLogic later read. Selecting commits the skin
 * through HeroSkinManager and moves the border from lastSelectedHead to lastClickedHead. A
 * successful synthesis reply rebuilds the grid through RefreshHeadData, which runs ClearHead,
 * GetTagsHero and InitHead in that order. Other handlers pop this UI and open the skin shop, the
 * activity panel or the first-charge panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Depends on the prefab having children at the exact paths used in InitComponent; if a path is
/// missing, transform.Find returns null and the following GetComponent call throws.
/// </summary>
public class ChooseHeroPanel : MonoBehaviour {
	/// <summary>
	/// Prefab loaded from Resources and cloned once per head by AddHasHeroHead.
	/// </summary>
	GameObject heroHead;
	/// <summary>
	/// Parent of all heads; its UIPanel is the scroll area that SelectAfterHeads moves.
	/// </summary>
	GameObject headPosition;

	/// <summary>
	/// Maps skill id to SkillData; it is public, so a value assigned before Awake is kept instead
	/// of loading CSV/skill.
	/// </summary>
	public Dictionary< int, SkillData > skillConfigItem;

	public UIButton sureButton;

	GameObject skillDes;
	GameObject skillAndHp;

	UILabel hpLabel;

	UILabel heroName;

	UISprite heroSkin;

	/// <summary>
	/// Grid steps: columns 140 apart, rows 170 lower (negative y). From (-70,220) heads go to
	/// (70,220), (210,220), then wrap to (-70,50).
	/// </summary>
	int xhDistance = 140;
	int yhDistance = -170;

	/// <summary>
	/// Top-left slot; SelectAfterHeads also treats y 220 as the top row.
	/// </summary>
	Vector3 FIRST_HEAD_POS = new Vector3(-70, 220, 0);

	/// <summary>
	/// Transform of the most recently added head, from which the next slot is computed; null means
	/// the next head goes to FIRST_HEAD_POS.
	/// </summary>
	Transform lastHasHero = null;
	public	HeroHead	lastClickedHead = null;
	/// <summary>
	/// Head that currently shows the selected border; RefreshHeadBorder replaces it with
	/// lastClickedHead.
	/// </summary>
	public	HeroHead	lastSelectedHead = null;

	UILabel gold_label;
	UILabel diamond_label;

	/// <summary>
	/// Skin systems to display, already filtered and sorted by GetTagsHero.
	/// </summary>
	List<HeroSkinSystem> allHero = new List<HeroSkinSystem>();

	/// <summary>
	/// Filled one entry at a time by the build coroutine, so it can be incomplete while heads are
	/// still being added.
	/// </summary>
	public List<HeroHead> allHeroHead = new List<HeroHead>();

	/// <summary>
	/// Handle of the running build, so InitHead can stop it and SelectAfterHeads can wait for it to
	/// finish.
	/// </summary>
	Coroutine headCoroutine;

	/// <summary>
	/// Hero id to select once during the next build; it is reset to -1 after it matches.
	/// </summary>
	public int initId = -1;

	public GameObject cancleBtn;
	public bool isTest;
	public int skinIddddddd;

	/// <summary>
	/// Config of the skin shown in the detail area; it must be set by RefreshHeroSkillData before
	/// SureButtonClick or SynthesisLogic runs.
	/// </summary>
	SkinItemConfig showSkinData;

	UIButton toGetButton;
	UIButton compositeButton;

	UILabel titleLable;

	ParticleSystem changeSkinEffect;
	ParticleSystem compositeSkinEffect;

	/// <summary>
	/// Components come first because the build coroutine can call SureButtonClick, which uses
	/// sureButton and selectedIcon.
	/// </summary>
	void Awake(){
		InitComponent();

		if(skillConfigItem == null)
		{
			skillConfigItem = LoadSkill.getSkillDictionary("CSV/skill");
		}
		GetTagsHero();
		InitHead ();
	}

	/// <summary>
	/// Currency labels are filled once here and are not updated by the handlers below.
	/// </summary>
	void Start(){
		gold_label.text = Singleton<UserDataManager>.Instance.CoinNum.ToString();
		diamond_label.text = Singleton<UserDataManager>.Instance.DiamondNum.ToString ();
	}
	GameObject piece;
	UILabel pieceProgress;
	GameObject heroShopBtn;
    GameObject selectedIcon;
	/// <summary>
	/// Caches child widgets, sets localized texts and wires clicks; assigning onClick replaces any
	/// delegate set earlier on that listener.
	/// </summary>
	void InitComponent(){

		titleLable = transform.Find("title_bg/Label").GetComponent<UILabel>();
		titleLable.text = Singleton<LanguageManager>.Instance.getLanguageByTID("panel_title_hero");

		heroHead     = Resources.Load("UIPanels/hero_Head") as GameObject;
		headPosition = transform.Find("hero_Bg/Scroll View").gameObject;

		heroSkin	= transform.Find("HeroSkin").GetComponent<UISprite>();
		hpLabel		= transform.Find("skillAndHp/hps").GetComponent<UILabel>();
		skillAndHp	= transform.Find("skillAndHp").gameObject;

		sureButton	= transform.Find("SureButton").GetComponent<UIButton>();
		sureButton.transform.Find("Label").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("button_select");

		gold_label	   = transform.Find("title_bg/Num_gold/gold_label").GetComponent<UILabel>();
		diamond_label  = transform.Find ("title_bg/Num_diamond/diamond_label").GetComponent<UILabel> ();
		heroName		= transform.Find ("HeroName").GetComponent<UILabel>();
		toGetButton = transform.Find ("ToGetButton").GetComponent<UIButton> ();
		toGetButton.transform.Find ("Label").GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID("to_get_piece");
		compositeButton = transform.Find ("CompositeButton").GetComponent<UIButton>();
		compositeButton.transform.Find ("Label").GetComponent<UILabel> ().text = Singleton<LanguageManager>.Instance.getLanguageByTID("composite");

		skillDes = transform.Find("SkillDes").gameObject;
		
		UIEventListener.Get(toGetButton.gameObject).onClick = OnDoubleDenierClick;
		compositeButton = transform.Find ("CompositeButton").GetComponent<UIButton>();
		UIEventListener.Get(compositeButton.gameObject).onClick = SynthesisLogic;

		skillDes    = transform.Find ("SkillDes").gameObject;

		UIEventListener.Get(sureButton.gameObject).onClick = SureButtonClick;
		// Tapping the description hides it, and tapping the skill/HP area toggles it.
		UIEventListener.Get (skillDes.gameObject).onClick = (obj) => {
			skillDes.SetActive(false);
		};
		UIEventListener.Get (skillAndHp.gameObject).onClick = (obj) => {
			skillDes.SetActive(!skillDes.activeSelf);
		};

		// Its parent object is switched off and on around the composite effect in
		// SynthesisDataLogic.
		changeSkinEffect = heroSkin.transform.Find("ChangeSkin/Particle System").GetComponent<ParticleSystem>();

		piece = transform.Find ("Piece").gameObject;
		pieceProgress = piece.transform.Find ("pictureLabel").GetComponent<UILabel> ();

		heroShopBtn = transform.Find ("heroShopBtn").gameObject;
		UIEventListener.Get (heroShopBtn).onClick = OnSkinShop;

		compositeSkinEffect = heroSkin.transform.Find ("Hecheng/Resurrection").GetComponent<ParticleSystem>();

        selectedIcon = transform.Find("selected_icon").gameObject;
        selectedIcon.transform.Find("Label").GetComponent<UILabel>().text
            = Singleton<LanguageManager>.Instance.getLanguageByTID("be_used");
	}

	/// <summary>
	/// Looks up the piece recipe for the shown skin and sends a synthesis request only when the
	/// held count reaches pieceNum; otherwise nothing happens and no loading indicator appears.
	/// </summary>
	public void SynthesisLogic(GameObject go){
		SkinHeroPieceDicItem dicItem = Singleton<SkinHeroPieceDicManager>.Instance.GetSkinHeroPieceDicItem (showSkinData.id);
		Debugger.LogError (dicItem == null);
		if (dicItem != null) {
			PropVarDataItem itemBase = Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId (dicItem.pieceId);
			int progress = 0;
			if (itemBase != null) {
				progress = itemBase.propNum;
			}
			// With pieceNum 30, holding 25 sends nothing and holding 30 sends the request; the
			// loading indicator stays up until SynthesisDataLogic hides it.
			if (progress >= dicItem.pieceNum) {
                UIManager.showLoading(true);
                JsonObject httpData = new JsonObject();
                if (dicItem != null)
                {
                    httpData.encode("pieceId", dicItem.pieceId);
                    string httpId = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_Synthesis_Skin, httpData, string.Empty, SynthesisDataLogic);
                }
			}
		}
	}

	/// <summary>
	/// Hides loading first in every case. An outer code 0 means the request was handled, and
	/// data.code 1 means the skin was made.
	/// </summary>
	public void SynthesisDataLogic(NetData netData){
		UIManager.showLoading(false);
		LitJson.JsonData jsdata = LitJson.JsonMapper.ToObject(netData._data);

		// Checks that the key exists before reading it.
		if(((IDictionary)jsdata).Contains("code")){
			int code = (int)jsdata["code"];
			if(code == 0){
				SynthesisSkinDataBase cdata = LitJson.JsonMapper.ToObject<SynthesisSkinDataBase>(netData._data);
				if (cdata.data.code == 1) {
					Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("composite_success"),
						new Vector3(0, GameConfigs.height / 10f * 2, 0),
						false);
					// Runs in order: update piece counts, unlock the skin, select it, mark it new,
					// then rebuild the heads so the list reflects the new ownership.
					Singleton<PropVarDataManger>.Instance.RefreshAllPropStr (cdata.data.changeValue);
					Singleton<UserDataManager>.Instance.setUnlockSkinId (cdata.data.skinId,true);
					Singleton<HeroSkinManager>.Instance.setSelectHeroSkin(cdata.data.skinId, cdata.data.skinId);

					Singleton<HeroSkinManager>.Instance.SetHeroSkinNew (cdata.data.skinId);

					RefreshHeadData ();

					changeSkinEffect.transform.parent.gameObject.SetActive(false);
					compositeSkinEffect.Play ();
					changeSkinEffect.transform.parent.gameObject.SetActive(true);

					FentaRel.TKEventOfValue("TKE_1220_SYNTHESIS_SKIN", cdata.data.skinId.ToString());
				}
			}
		}
	}

	void Update(){
		if (isTest) {
		}
	}

	/// <summary>
	/// Rebuilds the grid and then selects the head that owns skinId once the build has finished.
	/// </summary>
	public void RefreshUI(int skinId){
		RefreshHeadData ();
		StartCoroutine (SelectAfterHeads (skinId));
	}

	/// <summary>
	/// Yielding a Coroutine waits until it completes, so every head exists before the search.
	/// skinId must belong to a listed hero.
	/// </summary>
	private IEnumerator SelectAfterHeads(int skinId){
		yield return headCoroutine;

		HeroHead hh = GetIndexOfSkinId (skinId);

		hh.BeSelected (hh.gameObject);

		UIPanel heroHeadPanel = headPosition.transform.GetComponent<UIPanel>();

		Debugger.LogError ("hh.gameObject.transform.localPosition.y===*****" + hh.gameObject.transform.localPosition.y);

		// Distance of the head's row below the top row. For the third row, y = 220 - 2*170 = -120,
		// so moveDis is 340.
		float moveDis = Mathf.Abs (( (int)hh.gameObject.transform.localPosition.y) - 220);

		// Moving the panel up and the clip offset down by the same amount scrolls the content
		// while the visible window stays in place. With moveDis 340 this gives position 346 and
		// offset -346.
		heroHeadPanel.gameObject.transform.localPosition = new Vector3 (0, 6 + moveDis, 0);

		heroHeadPanel.clipOffset = new Vector2 (0, -6 - moveDis); 
	}

	/// <summary>
	/// Stops any earlier build so two coroutines never add heads at once. Old head objects are not
	/// destroyed here, which is why RefreshHeadData calls ClearHead first.
	/// </summary>
	void InitHead(){
		allHeroHead.Clear();
		if(headCoroutine != null)
		{
			StopCoroutine(headCoroutine);
		}
		headCoroutine = StartCoroutine(InitHeadOfParam(allHero));
	}

	/// <summary>
	/// Keeps owned skin systems, plus those of origin 6 that are not owned but for which the player
	/// holds at least one piece. Then it sorts them.
	/// </summary>
	void GetTagsHero(){
		if(allHero.Count > 0)
		{
			allHero.Clear();
		}
		List<HeroSkinSystem> hsList = Singleton<HeroSkinManager>.Instance.skinSystemList;
		for (int i = 0 ; i < hsList.Count ; i ++)
		{
			int hero_id = hsList[i].hero_id;
			int sum = 0;
			// The piece count is read only for origin 6; when there is no recipe, pid stays 0 and
			// that id is looked up.
			if( HeroSkinManager.GetHeroOrigin(hero_id) == 6 ){
				SkinHeroPieceDicItem e = Singleton<SkinHeroPieceDicManager>.Instance.GetSkinHeroPieceDicItem (hero_id);
				int  pid = 0;
				if (e != null) {
					pid = e.pieceId;
				}

				PropVarDataItem data =  Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId (pid);
				if (data != null) {
					sum = data.propNum;
				} else {
					sum = 0;
				}
			}
			if(hsList[i].isHasHero())
			{
				allHero.Add(hsList[i]);
			}else if( HeroSkinManager.GetHeroOrigin(hero_id) == 6 && sum > 0){//碎片兑换
				allHero.Add (hsList[i]);
			}
		}
		// Orders by sortIndex, then by skinIndex. The current skin (0) comes first, then new ones
		// (1), then the buy-type ranks.
		allHero.Sort((x,y) => {
			SkinItemConfig xitem = Singleton<HeroSkinManager>.Instance.getSkinItemConfig(x.hero_id);
			SkinItemConfig yitem = Singleton<HeroSkinManager>.Instance.getSkinItemConfig(y.hero_id);
			int xsortIndex = sortIndex(x);
			int ysortIndex = sortIndex(y);
			if(xsortIndex == ysortIndex){
				return xitem.skinIndex.CompareTo(yitem.skinIndex);
			}
			return xsortIndex - ysortIndex;
		});
	}

	/// <summary>
	/// Yielding a plain object waits one frame, so the first head appears on the frame after the
	/// start.
	/// </summary>
	IEnumerator InitHeadOfParam(List<HeroSkinSystem> heroList){
		yield return heroList;

		for(int i = 0 ; i < heroList.Count ; i ++)
		{
			HeroHead hh = AddHasHeroHead();
			hh.SetData(heroList[i]);
			// The head holding the player's current skin is marked and committed, so the border
			// and buttons match the saved choice.
			if(heroList[i].isHasSkin(Singleton<UserDataManager>.Instance.getSkinId()))
			{
				hh.BeSelected(hh.gameObject);
				
				SureButtonClick(gameObject);
			}
			if(initId == heroList[i].hero_id)
			{
				initId = -1;
				hh.BeSelected(gameObject);
			}
			allHeroHead.Add(hh);
			
			// Adds one head per 0.01 s, so allHeroHead fills over several frames; GetIndexOfSkinId
			// called right after InitHead only sees heads created so far, so RefreshUI waits.
			yield return new WaitForSeconds(0.01f);
		}
	}

	/// <summary>
	/// Adds one head for the player's current skin system and commits it. When no system matches,
	/// it logs the skin id and still passes the result to SetData.
	/// </summary>
	private void InitHeadBeSelected()
	{
		// UserDataManager.Instance.getSkinId()  可能找不到对应的英雄
		HeroSkinSystem hs = Singleton<HeroSkinManager>.Instance.getSkinSystem(Singleton<UserDataManager>.Instance.getSkinId());
		
		if(hs == null)
		{
			Debug.LogError("UserDataManager.Instance.getSkinId()"+ Singleton<UserDataManager>.Instance.getSkinId() +" : is null");
		}
		
		HeroHead hh = AddHasHeroHead();
		hh.SetData(hs);
		hh.BeSelected(hh.gameObject);
		
		SureButtonClick(gameObject);
		
		allHeroHead.Add(hh);
		
	}

	// 根据id获得对应的头像item
	public HeroHead GetIndexOfSkinId(int skinId){
		Debugger.LogError (" allHeroHead.Count allHeroHead.Count allHeroHead.Count" + allHeroHead.Count);
		for (int i = 0; i < allHeroHead.Count; i++) {
			Debugger.LogError ("allHeroHead[i].heroSkinItem.hero_id" + allHeroHead [i].heroSkinItem.hero_id);
			if (allHeroHead [i].heroSkinItem.getSkinItem (skinId) != null) {
				return allHeroHead [i];
			}
		}
		return null;
	}

	/// <summary>
	/// Places each new head in the next grid cell. A head in the third column (x = -70 + 2*140 =
	/// 210) makes the next one go back two columns and down one row; otherwise the next one goes
	/// one column to the right. Exact float comparison works because every x is a whole number.
	/// </summary>
	private HeroHead AddHasHeroHead(){

		GameObject addObj = NGUITools.AddChild(headPosition , heroHead);

		Vector3 pos = Vector3.zero;
		if(lastHasHero == null)
		{
			pos = FIRST_HEAD_POS;
		}else{
			if(lastHasHero.localPosition.x == (FIRST_HEAD_POS.x + 2 * xhDistance))
			{
				pos = lastHasHero.localPosition + new Vector3(-2 * xhDistance,yhDistance,0);
			}else{
				pos = lastHasHero.localPosition + new Vector3(xhDistance,0,0);
			}
		}

		addObj.transform.localPosition = pos;
		lastHasHero = addObj.transform;

		return addObj.GetComponent<HeroHead>();
	}



	/// <summary>
	/// Fills the detail area for one skin system and decides which controls are visible.
	/// </summary>
	public void RefreshHeroSkillData(HeroSkinSystem showSkinItem)
	{
		SkinItemConfig ski = Singleton<HeroSkinManager>.Instance.getSkinItemConfig(showSkinItem.hero_id);
		showSkinData = ski;

		hpLabel.text = ski.hp.ToString();
		changeSkinEffect.Play ();

		if(skillConfigItem != null)
		{
			// Ids are separated by ';'. Empty entries use no slot, and unknown ids use a slot but
			// leave it unchanged. For "101;;999;102" with 999 unknown, 101 fills slot 1, slot 2 is
			// left as it was, and 102 fills slot 3. A non-numeric entry makes int.Parse throw.
			string[] skillIds = ski.skillIds.Split(';');

			if(skillAndHp)
			{
				int skillIndex = 0;
				foreach(string skillId_str in skillIds)
				{
					if(skillId_str == string.Empty)
					{
						continue;
					}

					if(!skillConfigItem.ContainsKey(int.Parse(skillId_str)))
					{
						skillIndex ++;
						continue;
					}
					SkillData sd = skillConfigItem[int.Parse(skillId_str)];

					Transform skillIcon    = skillAndHp.transform.FindChild("skillicon" + (skillIndex+1));
					UILabel infoLbl		   = skillDes.transform.Find ("info" + (skillIndex + 1)).GetComponent<UILabel> ();
					UILabel nameLbl		   = infoLbl.transform.Find("name").GetComponent<UILabel>();

					// Slot 1 shows the weapon icon and texts instead of the skill when the config
					// has a weapon icon.
					if(skillIndex == 0)
					{
						if(ski.hasWiQiIcon())
						{
							skillIcon.GetComponent<UISprite>().spriteName = ski.wuqi_icon;

							infoLbl.text = Singleton<LanguageManager>.Instance.getLanguageByTID("weapon_content_des_" + ski.wuqi_icon);
							nameLbl.text = Singleton<LanguageManager>.Instance.getLanguageByTID("weapon_content_title_" + ski.wuqi_icon);
						}else{
							skillIcon.GetComponent<UISprite>().spriteName = sd.icon;

							infoLbl.text = Singleton<LanguageManager>.Instance.getLanguageByTID("skill_content_des_" + sd.ContentID);
							nameLbl.text = Singleton<LanguageManager>.Instance.getLanguageByTID("skill_content_title_" + sd.ContentID);
						}
					}else{
						skillIcon.GetComponent<UISprite>().spriteName = sd.icon;
						infoLbl.text		 = Singleton<LanguageManager>.Instance.getLanguageByTID("skill_content_des_" + sd.ContentID);
						nameLbl.text		 = Singleton<LanguageManager>.Instance.getLanguageByTID("skill_content_title_" + sd.ContentID);
					}
					skillIndex ++;
				}
			}
		}
		heroSkin.spriteName = "char_" + ski.skinId;

		SetSpriteSizeByType(ski.spriteType, heroSkin);
		Color colorH = heroSkin.color;
		// Resets the tint to white; unowned origin-6 skins are grayed again further down.
		heroSkin.color = new Color (1,1,1);

		showSkinData = ski;

		heroName.text = Singleton<LanguageManager>.Instance.getLanguageByTID(string.Format("skin_name_{0}", showSkinItem.hero_id));

		// True when the shown config is the player's current skin. An owned skin then shows the
		// in-use icon instead of the select button.
		bool isSelect = showSkinData.id == Singleton<UserDataManager>.Instance.getSkinId();

		sureButton.gameObject.SetActive(showSkinItem.isHasHero() && !isSelect);
        selectedIcon.SetActive(showSkinItem.isHasHero() && isSelect);
		toGetButton.gameObject.SetActive (false);
		compositeButton.gameObject.SetActive (false);

		transform.Find("Des").gameObject.SetActive(false);

		piece.SetActive (false);

		// Unowned origin-6 skins show the piece flow: a progress bar and the get button while the
		// count is short, and the composite button once it is enough.
		if (HeroSkinManager.GetHeroOrigin (ski.id) == 6 && !showSkinItem.isHasHero ()) {
			SkinHeroPieceDicItem dicItem = Singleton<SkinHeroPieceDicManager>.Instance.GetSkinHeroPieceDicItem (ski.id);
			int	pid = 0;
			if (dicItem != null) {
				pid = dicItem.pieceId;
			}
			PropVarDataItem itemBase = Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId (pid);

			int sum = 0;
			if (itemBase != null) {
				sum = itemBase.propNum;
			} else {
				sum = 0;
			}

			if (sum < dicItem.pieceNum) {
				// NGUI colour tags tint the held count and the "/total" part differently. For
				// example, 12 held of 30 reads 12/30.
				pieceProgress.text = "[b12c08]" + sum + "[04285d]/" + dicItem.pieceNum;

				piece.SetActive (true);
				toGetButton.gameObject.SetActive (true);
			} else {
				compositeButton.gameObject.SetActive (true);
			}

			UIManager.SetSpriteGray (heroSkin);
			// For config id 201, while the double-egg event is closed, the get button is replaced
			// by a description label.
			if (!Singleton<BoxEggActivityVarSystem>.Instance.IsDoubleEggOpen () && ski.id == 201) {
				UILabel KZJSX = transform.Find ("Des").GetComponent<UILabel> ();
				KZJSX.text = Singleton<LanguageManager>.Instance.getLanguageByTID ("login_activity_obtain_desc");
				toGetButton.gameObject.SetActive (false);
				KZJSX.gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Clears the new flags, leaves this UI, refreshes the start screen's currency, advances the
	/// guide step and fires the refresh events, in that order.
	/// </summary>
	public void ClosePanelLogic(){

		ClearNew ();

		UIManager.PopUI();

		StartUIShow();

		Singleton<UserDataManager>.Instance.StartForceLogic("FOUI_HERO_CHOICE_FIRST_BACK", 2);

		EventDispatcher.instance.InvokeEvent(EventNameList.eEventActivityEggBtnRefresh, null);
		EventDispatcher.instance.InvokeEvent(EventNameList.eEventRequestNewEmail, null);
	}

	/// <summary>
	/// Does nothing when the start UI or its LoginPanelManager is absent.
	/// </summary>
	void StartUIShow(){
		GameObject go2 = UIManager.GetUI(UIType.UI_Start);
		if (go2) {
			LoginPanelManager lpm = go2.GetComponent<LoginPanelManager> ();
			if (lpm) {
				lpm.showGoldAndDiamondUI();
			}
		}
	}

	/// <summary>
	/// Changes the border and buttons only when the manager accepts the selection of showSkinData.
	/// </summary>
	public void SureButtonClick(GameObject obj)
	{
		if(Singleton<HeroSkinManager>.Instance.setSelectHeroSkin(showSkinData.id,showSkinData.id))
		{
			RefreshHeadBorder ();

			sureButton.gameObject.SetActive(false);
            selectedIcon.SetActive(true);
		}
	}
	/// <summary>
	/// lastClickedHead must be set before this runs, since it becomes the selected head.
	/// </summary>
	public void RefreshHeadBorder()
	{
		if(lastSelectedHead != null)
		{
			lastSelectedHead.ChangeToNoSelected();
		}

		lastSelectedHead = lastClickedHead;
		
		lastSelectedHead.ChangeToSelected();
	}

	/// <summary>
	/// Destroys the head objects but leaves allHeroHead to be cleared by InitHead. Resetting the
	/// layout makes the next head start at the top-left, and the spring returns the scroll view to
	/// its start.
	/// </summary>
	public void ClearHead(){
		for (int i = 0; i < allHeroHead.Count; i++) {
			Destroy (allHeroHead [i].gameObject);
		}
		FIRST_HEAD_POS = new Vector3 (-70, 220, 0);
		lastHasHero = null;

		SpringPanel.Begin (headPosition , new Vector3 (-66, 9, 0) , 100);
	}

	/// <summary>
	/// Type 0 shows tip 5 and any other type shows tip 6; both open the diamond store. Pressing
	/// button 1 replaces the tip with the store, which type 0 switches to the gold-coin tab.
	/// </summary>
	private void showBuyBoard(int type)
	{
		UIClass ui = UIManager.CreateUI(UIType.UI_TeamSelectTips);
		TeamTipsSelected timPannel = ui.obj.GetComponent<TeamTipsSelected>();

		InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_STORE_ByStore, 4);

		int diamondToShow = 5;
		UIType UIToShow = UIType.UI_GlodCoinStore;
		if(type == 0)
		{
			diamondToShow = 5;
			UIToShow = UIType.UI_DiamondStore;
		}else
		{
			diamondToShow = 6;
			UIToShow = UIType.UI_DiamondStore;
		}
		if(diamondToShow == 2)
		{
			timPannel.Button_ok.gameObject.SetActive(false);
			timPannel.Button_RtBy.gameObject.SetActive(true);
			timPannel.Button_Cancel.gameObject.SetActive(true);
		}		
		if(diamondToShow == 5)
		{
			timPannel.Button_ok.gameObject.SetActive(false);
			timPannel.Button_ZJBuy.gameObject.SetActive(true);
			timPannel.Button_Cancel.gameObject.SetActive(false);
			timPannel.Button_FreeVido.gameObject.SetActive(false);
			timPannel.Button_Confirm.gameObject.SetActive(false);
		}
		if(diamondToShow==6)
		{
			timPannel.Button_FreeVido.gameObject.SetActive(true);
			timPannel.Button_RtBy.gameObject.SetActive(true);
			timPannel.Button_ok.gameObject.SetActive(false);
		}


		if(timPannel)
		{
			timPannel.setTips(diamondToShow);
			timPannel.setButtonCallback((mode, button) => 
			{
				if(button == 1)
				{
					UIManager.PopUI();
					UIClass ui1=UIManager.CreateUI(UIToShow);
					StorePanelManager diamondStore1=ui1.obj.GetComponent<StorePanelManager>();
					if(type == 0)
					{
						diamondStore1.SetStoreType(UIType.UI_GlodCoinStore);
					}
				}
			});
		}
	}
	/// <summary>
	/// Checks the network first, then requests the first-charge data. When the reply has code 0, it
	/// swaps this UI for the first-charge panel and tells that panel which UI it came from.
	/// </summary>
	private void onClickFirstChargeBtn(GameObject obj)
	{
		UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_HERO_FIRSTPAY_ICON);
		if(!DeviceHelper.isNetworkReady())
		{
			Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("server_tips_signal_weak"),new Vector3(0,Screen.height/10f*2,0),false);
			return ;
		}

		UIManager.showLoading(true);

		FirstChargeRewardUpLoadData fcruploadData = new FirstChargeRewardUpLoadData();
		fcruploadData.userId = Singleton<UserDataManager>.Instance.UserId;
		
		Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_FirstCharge,fcruploadData,
		                                    delegate(NetData netData)
		                                    {	
			// Reports timing before RemoveRegisterHttpTime, because the report reads the time and
			// URL entries stored under netData._key.
			Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_FirstCharge, netData._errorCode, Singleton<NetManager>.Instance.httpRequestTime[netData._key], Singleton<NetManager>.Instance.m_dicHttpUrls[netData._key]);
			Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);
			
			UIManager.showLoading(false);
			if(netData._isSuccess == true)
			{
				FirstChargeRewardRecvContent fstCharge = LitJson.JsonMapper.ToObject<FirstChargeRewardRecvContent>(netData._data);
				if(fstCharge.code == 0)
				{
					UIManager.PopUI();

					StartUIShow();

					UIClass fstChargeItemCla = UIManager.CreateUI(UIType.UI_FirstCharge);
					if(fstChargeItemCla != null)
					{
						if(fstChargeItemCla.obj != null)
						{
							UIFirstChargePanel fstChargePanel = fstChargeItemCla.obj.GetComponent<UIFirstChargePanel>();
							if(fstChargePanel != null)
							{
								fstChargePanel.setDataToPanel(fstCharge.data);
								fstChargePanel.setFromeUIType(UIType.UI_ChooseHeroPanel);
							}
						}
					}
				}
			}
		});
	}

	/// <summary>
	/// The order matters: old heads go first, then the list is rebuilt, then the new heads are
	/// spawned.
	/// </summary>
	public void RefreshHeadData(){
		ClearHead ();
		GetTagsHero ();
		InitHead ();
	}

	/// <summary>
	/// Clears the new flag on every system and skin, so sortIndex no longer ranks them as 1, then
	/// refreshes the shop red dot.
	/// </summary>
	public void ClearNew(){
		List<HeroSkinSystem> hsList = Singleton<HeroSkinManager>.Instance.skinSystemList;
		foreach(HeroSkinSystem hs in hsList)
		{
			hs._new = false;

			foreach(HeroSkinNexusItem skinItem in hs.skinList)
			{
				skinItem._new = false;
			}
		}

		EventDispatcher.instance.InvokeEvent (EventNameList.eEventRefreshSkinShopRedDot, null);
	}

	void CloseSkillDes(GameObject obj){
		skillDes.SetActive (false);
	}

	/// <summary>
	/// Clears new flags before leaving, then opens the skin panel and records this panel as where
	/// it came from.
	/// </summary>
	void OnSkinShop(GameObject obj)
	{
		ClearNew ();

		UIManager.PopUI ();
		UIClass itemShop = UIManager.CreateUI (UIType.UI_ChooseSkinPanel);
		if(itemShop != null){
			ChooseSkinPanelManager	skinShop = itemShop.obj.GetComponent<ChooseSkinPanelManager>();
			skinShop.setNewHeroInfo (null, false);
			skinShop.SetFromUI (UIType.UI_ChooseHeroPanel);
		}
	}

	/// <summary>
	/// Requests activity data; OpenDoubleDenierLogic handles the reply.
	/// </summary>
	public void OnDoubleDenierClick(GameObject obj){
		UIManager.showLoading(true);
		JsonObject httpData = new JsonObject();
		httpData.encode("user", Singleton<UserDataManager>.Instance.UserId);
		string httpId = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_Get_Activity_data, httpData, string.Empty, OpenDoubleDenierLogic);
	}
	
	/// <summary>
	/// Copies activity scores and achievement progress into their managers. Only when the data
	/// block is present does it set activity 2 as current and swap this UI for the activity panel.
	/// </summary>
	public void OpenDoubleDenierLogic(NetData netData){
		UIManager.showLoading (false);
		if (netData != null) {
			if (netData._data != null) {
				SyncActivityDataBase cdata = LitJson.JsonMapper.ToObject<SyncActivityDataBase> (netData._data);
				Debugger.LogError (cdata.data == null || cdata.data.activityOfChrisAndNewYear == null);
				if(cdata.data != null){
					if (cdata.data.activityOfChrisAndNewYear != null) {
						Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum = cdata.data.activityOfChrisAndNewYear.doubleEggActivityScore;
						Debugger.LogError ("DoubleEggActivityVarDataManger.Instance.activityNum" + Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum);
						Debugger.LogError ("data.acitivityOfChrisAndNewYear.doubleEggActivityScore" + cdata.data.activityOfChrisAndNewYear.doubleEggActivityScore);
						for (int i = 0; i < cdata.data.activityOfChrisAndNewYear.doubleActivityAchievementContent.Length; i++) {
							DoubleActivityAchievementContent tmpAchievementData = cdata.data.activityOfChrisAndNewYear.doubleActivityAchievementContent [i];
							DoubleEggAchievementVarDataItem tmpItemData = Singleton<DoubleEggActivityVarDataManger>.Instance.GetEggAchievementVarDataItem (tmpAchievementData.achievementId);
							tmpItemData.achievementProgress = tmpAchievementData.achievementProgress;
							tmpItemData.achievementStatus = tmpAchievementData.achievementStatus;
						}
					}
					
					if (cdata.data.acitivityOfWeekend != null) {
						Singleton<WeekendActivityVarManger>.Instance.weekendScoreNum = cdata.data.acitivityOfWeekend.weekendScore;
						for (int i = 0; i < cdata.data.acitivityOfWeekend.weekendAchievementContent.Length; i++) {
							DoubleActivityAchievementContent tmpAchievementData = cdata.data.acitivityOfWeekend.weekendAchievementContent [i];
							DoubleEggAchievementVarDataItem tmpItemData = Singleton<WeekendActivityVarManger>.Instance.GetWeekendAchievementVarDataItem (tmpAchievementData.achievementId);
							tmpItemData.achievementProgress = tmpAchievementData.achievementProgress;
							tmpItemData.achievementStatus = tmpAchievementData.achievementStatus;
						}
					}
					
					ActivityConstant.CurChooseActivityId = 2;
					
					UIManager.PopUI ();
					StartUIShow();
					UIManager.CreateUI (UIType.UI_DoubleDenierPanel);
				}
			}
		}
	}

	/// <summary>
	/// Selects every head whose data id equals skinId; an id with no match changes nothing.
	/// </summary>
	public void clickHeroById(int skinId)
	{
		foreach(HeroHead hh in allHeroHead)
		{
			if(hh.heroData.id == skinId)
			{
				hh.BeSelected(gameObject);
			}
		}
	}

	/// <summary>
	/// Uses the first two values of the manager's array as width and height; the array created
	/// above is replaced by the returned one.
	/// </summary>
	public void SetSpriteSizeByType(int spriteType, UISprite sprite)
	{
		int[] wxhx = new int[4];
		wxhx = Singleton<HeroSkinManager>.Instance.GetSpriteWDByHero (spriteType);
		sprite.width = wxhx [0];
		sprite.height = wxhx [1];
	}

	/// <summary>
	/// Rank used by the sort, lower first: the current skin 0, new 1, then buy type 6→2, 3→3, 8→4,
	/// 7→5, 4→6, and any other 7. For example, a non-new skin with buy 8 ranks 4, ahead of buy 7 at
	/// 5.
	/// </summary>
	public int sortIndex(HeroSkinSystem heroSkin){
		int num = -1;
		SkinItemConfig hsd = Singleton<HeroSkinManager> .Instance .getSkinItemConfig (heroSkin.hero_id);
		if (Singleton<UserDataManager>.Instance.getSkinId() == hsd.id) {
			return 0;
		}
		if (heroSkin._new){
			return 1;
		}

		switch (hsd.buy) {
		case 6:
			num = 2;
			break;
		case 3:
			num = 3;
			break;
		case 7:
			num = 5;
			break;
		case 8:
			num = 4;
			break;
		case 4:
			num = 6;
			break;
		default:
			num = 7;
			break;

		}
		return num;
	}
}
