/*
 * Drives one hero skin tile in the hero chooser. Awake caches child widgets and hooks clicks, so
 * SetData must come after it; SetData fills the portrait, name, new-item dot and origin-specific
 * badges. A click moves the clicked border from the panel's previous head to this one and has the
 * panel refresh skill data, while the selected methods toggle a second border and the limit badge.
 */
using UnityEngine;

public class HeroHead : MonoBehaviour {

	private UISprite uiSprite;
	private UILabel heroName;
	private GameObject limit_Time;

	public HeroSkinSystem heroSkinItem;
	public SkinItemConfig heroData;
	private ChooseHeroPanel chooseheroPanel;

	private GameObject clickedBorder;
	private GameObject selectedBorder;
	private GameObject redot;
	private GameObject piece;
	void Awake(){
		InitComponent ();
	}
	/// <summary>
	/// 起始化头像
	/// </summary>
	/// <param name="heroSkinItem">Hero skin item.</param>
	public void SetData(HeroSkinSystem heroSkinItem){
		if(heroSkinItem == null){
			Debug.LogError("设置头像出错");
		}
		this.heroSkinItem = heroSkinItem;
		heroData= Singleton<HeroSkinManager>.Instance.getSkinItemConfig (heroSkinItem.hero_id);
		// The sprite name is built from the skin id, so skinId 12 gives "char_12".
		uiSprite.spriteName = string.Format ("char_"+heroData.skinId);
		heroName.text = Singleton<LanguageManager>.Instance.getLanguageByTID (string.Format ("skin_name_{0}", heroSkinItem.hero_id));
		redot.SetActive (heroSkinItem._new);
		switch (HeroSkinManager.GetHeroOrigin (heroSkinItem.hero_id)) {
		case 4:
			// The limit badge appears only when this skin is not the user's current skin.
			if(heroSkinItem.hero_id != Singleton<UserDataManager>.Instance.getSkinId()){
				limit_Time.SetActive(true);
			}
			break;
		case 6://如果是碎片解锁
			SkinHeroPieceDicItem skinHeroPieceDicItem = Singleton<SkinHeroPieceDicManager>.Instance.GetSkinHeroPieceDicItem(heroSkinItem.hero_id);
			// A missing dictionary entry or prop record leaves the count at 0, so the badge reads
			// "0x".
			int needPieceId = 0;
			if(skinHeroPieceDicItem != null){
				needPieceId = skinHeroPieceDicItem.pieceId;
			}
			PropVarDataItem propVarDataItem = Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId(needPieceId);
			int needPiecesNum = 0;
			if(propVarDataItem != null){
				needPiecesNum = propVarDataItem.propNum;
			}else{
				needPiecesNum = 0;
			}
			// The piece badge shows only for heroes not yet owned.
			if(!heroSkinItem.isHasHero()){
				piece.SetActive(true);
				piece.transform.Find ("Label").GetComponent<UILabel> ().text = needPiecesNum+"x";
			}
			break;
		}
	}

	public void BeSelected(GameObject obj){
		HeroHead lastClickedHead = chooseheroPanel.lastClickedHead;
		// Clicking the already clicked head does nothing, so the panel is not refreshed twice.
		if (lastClickedHead == this) {
			return;
		}
		if (lastClickedHead != null) {
			lastClickedHead.ChangeToNoClicked ();
		}
		ChangeToClicked ();
		chooseheroPanel.lastClickedHead = GetComponent<HeroHead>();
		chooseheroPanel.RefreshHeroSkillData (heroSkinItem);
	}
	void InitComponent(){
		uiSprite = GetComponent<UISprite> ();
		heroName = transform.Find ("hero_Name").GetComponent<UILabel> ();
		limit_Time = transform.Find ("limit_Time").gameObject;
		// Found by its instantiated name, so the panel must exist before this tile wakes.
		chooseheroPanel = GameObject.Find ("ChooseHeroPanel(Clone)").GetComponent<ChooseHeroPanel>();
		UIEventListener.Get (gameObject).onClick = BeSelected;
		clickedBorder = transform.Find ("clicked_border").gameObject;
		selectedBorder = transform.Find ("selected_border").gameObject;
		redot = transform.Find ("redot").gameObject;
		piece = transform.Find ("piece").gameObject;
	}
	/// <summary>
	/// 切换到点击状态
	/// </summary>
	public void ChangeToClicked(){
		clickedBorder.SetActive (true);
	}
	/// <summary>
	/// 未点击状态
	/// </summary>
	public void ChangeToNoClicked(){
		clickedBorder.SetActive (false);
	}
	/// <summary>
	/// 选择状态
	/// </summary>
	public void ChangeToSelected(){
		selectedBorder.SetActive (true);
		limit_Time.SetActive (false);
	}
	/// <summary>
	/// 未选中的状态
	/// </summary>
	public void ChangeToNoSelected(){
		selectedBorder.SetActive (false);
		// This undoes ChangeToSelected hiding the limit badge, for origin 4 only.
		if (HeroSkinManager.GetHeroOrigin (heroData.id) == 4) {
			limit_Time.SetActive (true);
		}
	}
}
