/*
 * Drives a two-tab hero skin panel: the normal tab (skinType 1) and the super tab (skinType 2)
 * each get a grid of cells built from the skin config list, sorted by acquisition kind and
 * ownership, and padded with blank cells. Start caches the widgets and the config, then two
 * coroutines fill both grids; if setNewHeroInfo is called before Start, it picks the starting tab
 * and the scroll position. Each cell's GameObject name encodes its list position and config id,
 * and every click handler gets the config back from that name. Selecting a cell changes its look
 * and saves the chosen skin in UserDataManager. Locked cells send gold or diamond unlock requests,
 * open activity panels, or open a store when the player lacks funds; currentSkinObj and
 * touchSkinObj carry the selected cell and the cell awaiting an unlock reply between these
 * handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ChooseSkinPanelManager : MonoBehaviour
{
	/// <summary>
	/// When true at Start, the panel switches to the super tab after the grids start building;
	/// Start resets it to false before doing so.
	/// </summary>
	public bool isSuper;

	/// <summary>
	/// Skins of the shown tab in display order; rebuilt by refreshScrollViewWithType and indexed by
	/// position in resetGridItemInfo.
	/// </summary>
	private List<SkinItemConfig> curTabSkinDataList = new List<SkinItemConfig>();

	private UILabel titleLabel;

	private UISprite titleNormalBg;

	private UISprite titleSuperBg;

	private GameObject closeButton;

	private UIGrid gridNormal;

	private UIGrid gridSuper;

	private GameObject titleBar1;

	private GameObject titleBar2;

	private UILabel goldLabel;

	public UILabel diamondLabel;

	/// <summary>
	/// Cell currently shown as selected; setSkinItemIsSelect sets it, and callers deselect it
	/// before selecting another cell.
	/// </summary>
	private GameObject currentSkinObj;

	/// <summary>
	/// Cell whose gold or diamond unlock request is pending; the response handlers select it on
	/// success.
	/// </summary>
	private GameObject touchSkinObj;

	/// <summary>
	/// Whole skin config list, loaded by Start or filterNewHero, whichever runs first; both tabs
	/// and every name lookup read it.
	/// </summary>
	private List<SkinItemConfig> skinListCoinfigData;

	/// <summary>
	/// Skill data keyed by skill id, loaded from the skill CSV; initSkinItem fills the skill icons
	/// only when this is not null.
	/// </summary>
	private Dictionary<int, SkillData> skillConfigItem;

	/// <summary>
	/// Id and skinIndex of the new normal hero with the lowest skinIndex among those passed to
	/// setNewHeroInfo; 0 means none was found.
	/// </summary>
	private int m_nNewNormalHeroId;

	private int m_nNewNormalHeroIndex;

	/// <summary>
	/// Id of the new super hero to scroll to; filterNewHero can overwrite its lowest-index pick
	/// with the first new super config in the list.
	/// </summary>
	private int m_nNewSuperHeroId;

	private int m_nNewSuperHeroIndex;

	/// <summary>
	/// Enables the scroll-to-new-hero step in createSkinGrid.
	/// </summary>
	private bool m_bShowNewHero;

	/// <summary>
	/// Per-tab scroll shifts, applied by refreshGrid in steps of 420 units; createSkinGrid sets
	/// each one to the 0-based group of four that holds the new hero.
	/// </summary>
	private float m_fNormalScroviewOffset;

	private float m_fSuperScroviewOffset;

	/// <summary>
	/// Shown tab: 1 for normal skins, 2 for super; compared directly with SkinItemConfig.skinType.
	/// </summary>
	private int curSkinTab = 1;

	/// <summary>
	/// Base added to every cell name so all names have ten digits, which keeps their alphabetical
	/// order equal to their position order; together with initIndexSort it packs position and id
	/// into one number.
	/// </summary>
	private int initValueSort = 1000000000;

	/// <summary>
	/// Multiplier for the list position in cell names; name % 1000000 recovers the config id, so
	/// ids must stay below 1000000. Example: position 3 and id 105 give 1003000105, and 1003000105
	/// % 1000000 = 105. The sum stays within int range only while the position is below about 1147.
	/// </summary>
	private int initIndexSort = 1000000;

	/// <summary>
	/// Cells keyed by their parsed skinId string (the art id, not config.id); RefreshActivitesHero
	/// uses it. A second config with the same skinId makes Add throw.
	/// </summary>
	private Dictionary<int, GameObject> _skinItemDic = new Dictionary<int, GameObject>();

	/// <summary>
	/// Panel to reopen when this one closes; UI_None means none. Set through SetFromUI.
	/// </summary>
	private UIType fromUI;

	public bool isTest;

	private void Update()
	{
	}

	private void Start()
	{
		// Listens for a purchase success from the hero purchase activity so the bought hero gets
		// selected; OnDestroy removes the listener.
		EventDispatcher.instance.AddEventListener(EventNameList.eEventBuyHeroActivities_BuySuccsee, new EventDispatcher.EventHandler(this.RefreshHero));
		UmengUtils.m_builder.SendMessageByID(GAEventType.SHOW_HERO_INTERFACE);
		// Must run first, because every widget field used below is found here.
		this.initViewControl();
		// If setNewHeroInfo ran before Start, it has already loaded the config list, so the list
		// is loaded only when still null.
		if (this.skinListCoinfigData == null)
		{
			this.skinListCoinfigData = Singleton<ConditionManager>.Instance.getSkinConfigItem();
		}
		if (this.skillConfigItem == null)
		{
			this.skillConfigItem = LoadSkill.getSkillDictionary("CSV/skill");
		}
		this.titleLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("panel_title_hero");
		GameObject normalTabOff = this.titleBar1.transform.FindChild("titlebg_off").gameObject;
		GameObject superTabOff = this.titleBar2.transform.FindChild("titlebg_off").gameObject;
		Transform superRedDot = this.titleBar2.transform.FindChild("redot");
		this.titleBar2.transform.FindChild("titlebg_on").gameObject.SetActive(false);
		this.goldLabel.text = Singleton<UserDataManager>.Instance.CoinNum.ToString();
		this.diamondLabel.text = Singleton<UserDataManager>.Instance.DiamondNum.ToString();
		// The normal tab is shown first, so its new-skin marker is marked as seen right away.
		Singleton<NativeDataManager>.Instance.showNewSkinTabOver(1);
		// Looks for the first super skin flagged new that the player has not unlocked. The super
		// tab badge shows the new tag only if such a skin exists and the tab flag is still set;
		// otherwise the badge is hidden.
		int newSuperSkinId = 0;
		using (List<SkinItemConfig>.Enumerator enumerator = this.skinListCoinfigData.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SkinItemConfig skin = enumerator.Current;
				if (skin.skinType == 2 && skin.skinNew == 1 && !Singleton<UserDataManager>.Instance.getIsUnlockSkinId(skin.id))
				{
					newSuperSkinId = skin.id;
					break;
				}
			}
		}
		if (newSuperSkinId != 0 && Singleton<NativeDataManager>.Instance.isShowNewSkinTab(2))
		{
			superRedDot.FindChild("lebel").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("hero_panel_tag_new");
		}
		else
		{
			superRedDot.gameObject.SetActive(false);
		}
		UIEventListener.Get(this.closeButton.gameObject).onClick = new UIEventListener.VoidDelegate(this.ButtonClose);
		// Tab clicks are bound to the off sprite of each title bar.
		UIEventListener.Get(normalTabOff).onClick = new UIEventListener.VoidDelegate(this.normalBarClick);
		UIEventListener.Get(superTabOff).onClick = new UIEventListener.VoidDelegate(this.superBarClick);
		// Grids are built after the badge setup; curSkinTab, which filterNewHero may have set to
		// 2, decides which grid starts visible.
		this.initSkinInfo();
		// isSuper is cleared before superBarClick runs; that call does nothing if curSkinTab is
		// already 2.
		if (this.isSuper)
		{
			this.isSuper = false;
			this.superBarClick(null);
		}
	}

	private void OnDestroy()
	{
		// Removes the handler added in Start, using a delegate for the same method and instance.
		EventDispatcher.instance.RemoveEventListener(EventNameList.eEventBuyHeroActivities_BuySuccsee, new EventDispatcher.EventHandler(this.RefreshHero));
	}

	private void RefreshHero(object obj)
	{
		// Selects the cell of the hero id held by BuyHeroActivitiesDataManager, looked up in
		// _skinItemDic.
		this.RefreshActivitesHero(Singleton<BuyHeroActivitiesDataManager>.Instance.HeroID);
	}

	/// <summary>
	/// Must be called before Start to take effect. filterNewHero loads the config list, picks the
	/// starting tab and sets the new hero ids that createSkinGrid scrolls to. With bShowNewHero
	/// false or heros null, only the flag is stored.
	/// </summary>
	public void setNewHeroInfo(List<int> heros, bool bShowNewHero = false)
	{
		this.m_bShowNewHero = bShowNewHero;
		if (bShowNewHero && heros != null)
		{
			this.filterNewHero(heros);
		}
	}

	/// <summary>
	/// Indexes the config by id (a duplicate id makes Add throw). Then, for each given id found
	/// there, it keeps the one with the lowest skinIndex per kind: skinType 1 goes to the normal
	/// pick and any other type to the super pick. Ids missing from the config are ignored.
	/// </summary>
	private void filterNewHero(List<int> heros)
	{
		Dictionary<int, SkinItemConfig> skinById = new Dictionary<int, SkinItemConfig>();
		if (this.skinListCoinfigData == null)
		{
			this.skinListCoinfigData = Singleton<ConditionManager>.Instance.getSkinConfigItem();
		}
		using (List<SkinItemConfig>.Enumerator enumerator = this.skinListCoinfigData.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SkinItemConfig skin = enumerator.Current;
				skinById.Add(skin.id, skin);
			}
		}
		for (int i = 0; i < heros.Count; i++)
		{
			if (skinById.ContainsKey(heros[i]))
			{
				if (skinById[heros[i]].skinType == 1)
				{
					// The first match sets the pick, and later matches replace it only when their
					// skinIndex is lower. For ids with skinIndex 7, 3 and 5, the pick ends as the
					// one with 3.
					if (this.m_nNewNormalHeroId == 0)
					{
						this.m_nNewNormalHeroId = heros[i];
						this.m_nNewNormalHeroIndex = skinById[heros[i]].skinIndex;
					}
					else if (skinById[heros[i]].skinIndex < this.m_nNewNormalHeroIndex)
					{
						this.m_nNewNormalHeroId = heros[i];
						this.m_nNewNormalHeroIndex = skinById[heros[i]].skinIndex;
					}
				}
				else if (this.m_nNewSuperHeroId == 0)
				{
					this.m_nNewSuperHeroId = heros[i];
					this.m_nNewSuperHeroIndex = skinById[heros[i]].skinIndex;
				}
				else if (skinById[heros[i]].skinIndex < this.m_nNewSuperHeroIndex)
				{
					this.m_nNewSuperHeroId = heros[i];
					this.m_nNewSuperHeroIndex = skinById[heros[i]].skinIndex;
				}
			}
		}
		// If no normal hero is among the given ids, the panel opens on the super tab.
		if (this.m_nNewNormalHeroId == 0)
		{
			this.curSkinTab = 2;
		}
		if (this.curSkinTab == 1)
		{
			// On the normal tab, its new marker is marked as seen if any normal skin is flagged
			// new.
			int newNormalSkinId = 0;
			using (List<SkinItemConfig>.Enumerator enumerator = this.skinListCoinfigData.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SkinItemConfig skin = enumerator.Current;
					if (skin.skinType == 1 && skin.skinNew == 1)
					{
						newNormalSkinId = skin.id;
						break;
					}
				}
			}
			if (newNormalSkinId != 0 && Singleton<NativeDataManager>.Instance.isShowNewSkinTab(1))
			{
				Singleton<NativeDataManager>.Instance.showNewSkinTabOver(1);
			}
			// In both paths the super pick is then overwritten with the first super config flagged
			// new, whether or not that config was among the given ids; if none is flagged, the
			// pick from the loop stays. The return ends the method, so the block below runs only
			// when the super tab was chosen.
			using (List<SkinItemConfig>.Enumerator enumerator = this.skinListCoinfigData.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SkinItemConfig skin = enumerator.Current;
					if (skin.skinType == 2 && skin.skinNew == 1)
					{
						this.m_nNewSuperHeroId = skin.id;
						break;
					}
				}
				return;
			}
		}
		using (List<SkinItemConfig>.Enumerator enumerator = this.skinListCoinfigData.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SkinItemConfig skin = enumerator.Current;
				if (skin.skinType == 2 && skin.skinNew == 1)
				{
					this.m_nNewSuperHeroId = skin.id;
					break;
				}
			}
		}
	}

	private void initViewControl()
	{
		// Finds every widget under ScaleContainer by fixed child names; a missing child throws a
		// null reference here.
		Transform container = base.transform.FindChild("ScaleContainer");
		float offsetY = 0f;
		// Centers the 720-unit-tall layout in the scaled screen height. With height / scale.x =
		// 800, the container moves up by (800 - 720) / 2 = 40.
		offsetY = (GameConfigs.height / base.transform.localScale.x - 720f) / 2f;
		container.localPosition = new Vector3(container.localPosition.x, container.localPosition.y + offsetY, 0f);
		this.titleLabel = container.FindChild("title").GetComponent<UILabel>();
		this.titleNormalBg = container.Find("titlebg_bg").GetComponent<UISprite>();
		this.titleSuperBg = container.Find("titlebg_bg2").GetComponent<UISprite>();
		this.closeButton = container.FindChild("Return").gameObject;
		this.gridNormal = container.FindChild("NormalScroll").FindChild("NormalGrid").GetComponent<UIGrid>();
		this.gridSuper = container.FindChild("SuperScroll").FindChild("SuperGrid").GetComponent<UIGrid>();
		this.titleBar1 = container.FindChild("titlebar").gameObject;
		this.titleBar2 = container.FindChild("titlebar2").gameObject;
		this.goldLabel = container.FindChild("Num_gold").FindChild("gold_label").GetComponent<UILabel>();
		this.diamondLabel = container.FindChild("Num_diamond").FindChild("diamond_label").GetComponent<UILabel>();
	}

	private void initSkinInfo()
	{
		UIPanel normalPanel = this.gridNormal.transform.parent.gameObject.GetComponent<UIPanel>();
		// Each scroll panel clips an area 1160 wide and 120 units shorter than the scaled screen,
		// and clipOffset keeps the 600-unit base layout centered. With a scaled height of 800, the
		// region height is 680 and the clip offset y is -(680 - 600) / 2 = -40.
		normalPanel.baseClipRegion = new Vector4(0f, 0f, 1160f, GameConfigs.height / base.transform.localScale.x - 120f);
		normalPanel.clipOffset = new Vector2(0f, -(GameConfigs.height / base.transform.localScale.x - 120f - 600f) / 2f);
		UIPanel superPanel = this.gridSuper.transform.parent.gameObject.GetComponent<UIPanel>();
		superPanel.baseClipRegion = new Vector4(0f, 0f, 1160f, GameConfigs.height / base.transform.localScale.x - 120f);
		superPanel.clipOffset = new Vector2(0f, -(GameConfigs.height / base.transform.localScale.x - 120f - 600f) / 2f);
		// Only the grid of the starting tab is active; refreshScrollViewWithType swaps them later.
		this.gridNormal.gameObject.SetActive((this.curSkinTab == 1) ? true : false);
		this.gridSuper.gameObject.SetActive((this.curSkinTab == 1) ? false : true);
		// Both grids are built by two coroutines that run at the same time, so their steps
		// interleave across frames.
		base.StartCoroutine(this.createSkinGrid(1));
		base.StartCoroutine(this.createSkinGrid(2));
	}

	/// <summary>
	/// Builds one tab's grid. It filters the configs by skinType, sorts them, works out the scroll
	/// offset to the new hero, then creates the cells with one pause after the first eight. It
	/// finishes by adding blank cells and repositioning.
	/// </summary>
	private IEnumerator createSkinGrid(int heroType)
	{
		List<SkinItemConfig> TabSkinDataList = new List<SkinItemConfig>();
		foreach (SkinItemConfig item in this.skinListCoinfigData)
		{
			if (item.skinType == heroType)
			{
				TabSkinDataList.Add(item);
			}
		}
		// Sorts by sortIndex group first, then by skinIndex ascending within a group. Subtraction
		// is enough because sortIndex returns values from 0 to 5.
		TabSkinDataList.Sort((SkinItemConfig x, SkinItemConfig y) =>
		{
			int xIndex = this.sortIndex(x);
			int yIndex = this.sortIndex(y);
			if (xIndex == yIndex)
			{
				return x.skinIndex.CompareTo(y.skinIndex);
			}
			return xIndex - yIndex;
		});
		// index becomes the 1-based position of the new hero, or the list count if the hero is
		// absent. Positions that are multiples of four are lowered by one so that integer division
		// by four gives a 0-based group: position 8 gives 7 / 4 = 1, position 9 gives 2, and
		// position 3 gives 0.
		if (this.m_bShowNewHero)
		{
			List<SkinItemConfig>.Enumerator enumerator = TabSkinDataList.GetEnumerator();
			int index = 0;
			while (enumerator.MoveNext())
			{
				index++;
				int nHeroId = (heroType == 1) ? this.m_nNewNormalHeroId : this.m_nNewSuperHeroId;
				if (enumerator.Current.id == nHeroId)
				{
					break;
				}
			}
			index = ((index % 4 == 0) ? (index - 1) : index);
			if (heroType == 1)
			{
				// index / 4 is integer division done before conversion to float, so the offset is
				// always a whole number.
				this.m_fNormalScroviewOffset = index / 4;
			}
			else
			{
				this.m_fSuperScroviewOffset = index / 4;
			}
		}
		// bIsFirst limits the pause to one. After the first eight cells, the grid is repositioned
		// so they appear. The coroutine then waits half a second if the shown tab has no scroll
		// offset, or one frame if it has one. All remaining cells are built without further
		// yields.
		bool bIsFirst = false;
		// If either grid is missing or destroyed, no cells are built, but the list is still
		// cleared and the grid repositioned.
		if (this.gridNormal && this.gridSuper)
		{
			for (int i = 0; i < TabSkinDataList.Count; i++)
			{
				if (i % 8 == 0 && i != 0 && !bIsFirst)
				{
					if (heroType == 1)
					{
						this.refreshGrid(this.gridNormal);
					}
					else
					{
						this.refreshGrid(this.gridSuper);
					}
					bIsFirst = true;
					if (this.curSkinTab == 1)
					{
						if (this.m_fNormalScroviewOffset == 0f)
						{
							yield return new WaitForSeconds(0.5f);
						}
						else
						{
							yield return null;
						}
					}
					else if (this.m_fSuperScroviewOffset == 0f)
					{
						yield return new WaitForSeconds(0.5f);
					}
					else
					{
						yield return null;
					}
				}
				this.initSkinItem(i, heroType, TabSkinDataList[i]);
			}
			// Adds Count % 4 blank cells after the last real one; 10 skins add 2 blank cells at
			// positions 10 and 11.
			int iNullCount = TabSkinDataList.Count % 4;
			for (int i = TabSkinDataList.Count; i < TabSkinDataList.Count + iNullCount; i++)
			{
				this.initNullSkinItem(i, heroType);
			}
		}
		TabSkinDataList.Clear();
		// The final reposition lays out every cell, including the blanks, and applies the saved
		// scroll offset.
		if (heroType == 1)
		{
			this.refreshGrid(this.gridNormal);
		}
		else
		{
			this.refreshGrid(this.gridSuper);
		}
	}

	/// <summary>
	/// Reorders the list in place into activity skins, then unlocked skins, then locked ones. A buy
	/// 4 skin counts as an activity skin only while the purchase activity is open, and a buy 5 skin
	/// only while the sale is active; otherwise it falls into the unlocked or locked group. Within
	/// the unlocked and locked groups, higher skinNew values come first.
	/// </summary>
	private void FrontNewHeroInList(List<SkinItemConfig> TabSkinDataList)
	{
		List<SkinItemConfig> unlockedList = new List<SkinItemConfig>();
		List<SkinItemConfig> lockedList = new List<SkinItemConfig>();
		List<SkinItemConfig> activityList = new List<SkinItemConfig>();
		List<SkinItemConfig>.Enumerator enumerator = TabSkinDataList.GetEnumerator();
		bool isOpen = Singleton<BuyHeroActivitiesDataManager>.Instance.IsOpen;
		while (enumerator.MoveNext())
		{
			if (isOpen && enumerator.Current.buy == 4)
			{
				activityList.Add(enumerator.Current);
			}
			else if (Singleton<UserDataManager>.Instance.mSaleActiveOpen && enumerator.Current.buy == 5)
			{
				activityList.Add(enumerator.Current);
			}
			else if (Singleton<UserDataManager>.Instance.getIsUnlockSkinId(enumerator.Current.id))
			{
				unlockedList.Add(enumerator.Current);
			}
			else
			{
				lockedList.Add(enumerator.Current);
			}
		}
		TabSkinDataList.Clear();
		if (isOpen || Singleton<UserDataManager>.Instance.mSaleActiveOpen)
		{
			activityList.Sort((SkinItemConfig x, SkinItemConfig y) => x.skinNew.CompareTo(y.skinIndex));
		}
		unlockedList.Sort((SkinItemConfig x, SkinItemConfig y) => y.skinNew.CompareTo(x.skinNew));
		lockedList.Sort((SkinItemConfig x, SkinItemConfig y) => y.skinNew.CompareTo(x.skinNew));
		if (isOpen || Singleton<UserDataManager>.Instance.mSaleActiveOpen)
		{
			enumerator = activityList.GetEnumerator();
			while (enumerator.MoveNext())
			{
				TabSkinDataList.Add(enumerator.Current);
			}
		}
		enumerator = unlockedList.GetEnumerator();
		while (enumerator.MoveNext())
		{
			TabSkinDataList.Add(enumerator.Current);
		}
		enumerator = lockedList.GetEnumerator();
		while (enumerator.MoveNext())
		{
			TabSkinDataList.Add(enumerator.Current);
		}
		unlockedList.Clear();
		lockedList.Clear();
	}

	private void refreshScrollViewWithType()
	{
		// Called on tab switch. It shows the grid and title of curSkinTab, re-sorts that tab's
		// skins with the same comparison as createSkinGrid, and renames each matching cell with
		// its new position. sortIndex depends on unlock state, so skins unlocked since the grid
		// was built can move to a new position.
		this.gridNormal.gameObject.SetActive((this.curSkinTab == 1) ? true : false);
		this.gridSuper.gameObject.SetActive((this.curSkinTab == 1) ? false : true);
		UIGrid grid = null;
		this.titleNormalBg.gameObject.SetActive(this.curSkinTab == 1);
		this.titleSuperBg.gameObject.SetActive(this.curSkinTab != 1);
		if (this.curSkinTab == 1)
		{
			grid = this.gridNormal;
			this.titleLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("panel_title_hero");
		}
		else
		{
			grid = this.gridSuper;
			this.titleLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("panel_title_legendhero");
		}
		this.curTabSkinDataList.Clear();
		using (List<SkinItemConfig>.Enumerator enumerator = this.skinListCoinfigData.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SkinItemConfig skin = enumerator.Current;
				if (skin.skinType == this.curSkinTab)
				{
					this.curTabSkinDataList.Add(skin);
				}
			}
		}
		this.curTabSkinDataList.Sort(delegate(SkinItemConfig x, SkinItemConfig y)
		{
			int xIndex = this.sortIndex(x);
			int yIndex = this.sortIndex(y);
			if (xIndex == yIndex)
			{
				return x.skinIndex.CompareTo(y.skinIndex);
			}
			return xIndex - yIndex;
		});
		if (grid)
		{
			// Each resetGridItemInfo call scans every grid child, so this loop grows with the
			// square of the cell count.
			for (int i = 0; i < this.curTabSkinDataList.Count; i++)
			{
				this.resetGridItemInfo(i, grid.transform);
			}
		}
		this.refreshGrid(grid);
	}

	private void refreshGrid(UIGrid grid)
	{
		// Resets the scroll view to its start, lays out the grid, then shifts the view by the
		// shown tab's offset. The offset of curSkinTab is used whichever grid is passed in.
		UIScrollView scrollView = grid.transform.parent.GetComponent<UIScrollView>();
		scrollView.ResetPosition();
		// A vertical drag amount of 0 puts the view at the top.
		scrollView.SetDragAmount(1f, 0f, true);
		grid.repositionNow = true;
		grid.Reposition();
		float offset = (this.curSkinTab == 1) ? this.m_fNormalScroviewOffset : this.m_fSuperScroviewOffset;
		Vector2 clipOffset = scrollView.GetComponent<UIPanel>().clipOffset;
		Vector3 localPosition = scrollView.transform.localPosition;
		// Raising the panel transform by offset * 420 while lowering clipOffset by the same amount
		// scrolls the content and keeps the visible area in place; offset 2 moves 840 units.
		scrollView.transform.localPosition = new Vector3(localPosition.x, localPosition.y + offset * 420f, localPosition.z);
		scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(clipOffset.x, clipOffset.y - offset * 420f);
	}

	private void resetGridItemInfo(int listIndex, Transform gridTrans)
	{
		// Finds the cell whose name decodes to the config id at listIndex. It shows that cell's
		// front, hides its back, resets the name position and scale, and re-encodes the name with
		// the new listIndex. Blank cells decode to 0.
		SkinItemConfig config = this.curTabSkinDataList[listIndex];
		int childCount = gridTrans.childCount;
		for (int i = 0; i < childCount; i++)
		{
			Transform child = gridTrans.GetChild(i);
			int itemId = 0;
			// TryParse leaves itemId at 0 when the name does not parse.
			int.TryParse(child.name, out itemId);
			itemId %= this.initIndexSort;
			if (itemId == config.id)
			{
				child.FindChild("front").gameObject.SetActive(true);
				child.FindChild("back").gameObject.SetActive(false);
				Transform nameTrans = child.FindChild("name");
				nameTrans.localPosition = new Vector3(-25f, nameTrans.localPosition.y, nameTrans.localPosition.z);
				child.localScale = new Vector3(1f, 1f, 1f);
				child.name = (this.initValueSort + listIndex * this.initIndexSort + config.id).ToString();
			}
		}
	}

	private void onClickFirstChargeBtn(GameObject obj)
	{
		// Requests the first-charge reward data from the server and, on code 0, opens the
		// first-charge panel with that data. Without a network connection it shows a weak-signal
		// tip and sends nothing.
		UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_HERO_FIRSTPAY_ICON);
		if (!DeviceHelper.isNetworkReady())
		{
			Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("server_tips_signal_weak"), new Vector3(0f, Screen.height / 10f * 2f, 0f), false);
			return;
		}
		UIManager.showLoading(true);
		FirstChargeRewardUpLoadData uploadData = new FirstChargeRewardUpLoadData();
		uploadData.userId = Singleton<UserDataManager>.Instance.UserId;
		Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_FirstCharge, uploadData, new NetManager.EventHandler(delegate(NetData netData)
		{
			// The request's timing entry is reported and then removed, so both steps read
			// netData._key before RemoveRegisterHttpTime.
			Singleton<ReportServer>.Instance.ReportHttp(ReportHttpTaskType.HttpTaskType_FirstCharge, netData._errorCode, Singleton<NetManager>.Instance.httpRequestTime[netData._key], Singleton<NetManager>.Instance.m_dicHttpUrls[netData._key]);
			Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);
			// Loading is hidden for every response. A failed call or a nonzero code leaves this
			// panel open with no message.
			UIManager.showLoading(false);
			if (netData._isSuccess)
			{
				FirstChargeRewardRecvContent content = JsonMapper.ToObject<FirstChargeRewardRecvContent>(netData._data);
				if (content.code == 0)
				{
					// Closes this panel and refreshes the start screen's currency, then opens the
					// first-charge panel and sets this panel's type as its return target.
					UIManager.PopUI();
					if (this.m_nNewSuperHeroId != 0)
					{
						Singleton<NativeDataManager>.Instance.showNewSkinTabOver(this.m_nNewSuperHeroId);
					}
					this.StartUIShow();
					UIClass firstChargeUI = UIManager.CreateUI(UIType.UI_FirstCharge);
					if (firstChargeUI != null && firstChargeUI.obj != null)
					{
						UIFirstChargePanel panel = firstChargeUI.obj.GetComponent<UIFirstChargePanel>();
						if (panel != null)
						{
							panel.setDataToPanel(content.data);
							panel.setFromeUIType(UIType.UI_ChooseSkinPanel);
						}
					}
				}
			}
		}));
	}

	public void selectSkinItemButtonCallback(GameObject obj)
	{
		// Handles a cell's choose buttons; the clicked object's grandparent is the cell, whose
		// name gives the config. Owned skins are selected at once, and so are gold skins while the
		// new-player card is open and not expired. Other skins follow their buy kind: 1 sends a
		// gold unlock, 2 a diamond unlock, 4 opens the hero purchase activity.
		Singleton<AudioManager>.Instance.playButton();
		GameObject itemObj = obj.transform.parent.parent.gameObject;
		SkinItemConfig config = this.getSkinItemConfigByName(itemObj.name);
		if (config == null || itemObj == null)
		{
			return;
		}
		if (Singleton<UserDataManager>.Instance.getIsUnlockSkinId(config.id) || (Singleton<UserDataManager>.Instance.GetNewCardIsOpen() && config.buy == 1 && !Singleton<UserDataManager>.Instance.NewPlayerCardIsOverTime()))
		{
			Debug.LogError("config.idconfig.idconfig.idconfig.id" + config.id);
			if (this.currentSkinObj != null)
			{
				this.setSkinItemIsSelect(this.currentSkinObj, false);
			}
			this.setSkinItemIsSelect(itemObj, true);
		}
		else
		{
			Debug.LogError("if (config.buy == 1)       if (config.buy == 1)       " + config.buy);
			if (config.buy == 1)
			{
				Singleton<CommonHttpManager>.Instance.unlockGoldSkinRequest(config.id, config.skinPrice, new CommonHttpManager.EventHandler(this.goldSkinResponce));
				// The cell is remembered so that goldSkinResponce or diamondSkinResponce can
				// select it on success.
				this.touchSkinObj = itemObj;
			}
			else if (config.buy == 2)
			{
				Singleton<CommonHttpManager>.Instance.unlockDiamondSkinRequest(config.id, config.skinPrice, new CommonHttpManager.EventHandler(this.diamondSkinResponce));
				this.touchSkinObj = itemObj;
			}
			else if (config.buy == 4)
			{
				Singleton<BuyHeroActivitiesDataManager>.Instance.IsInitiative = true;
				UIManager.CreateUI(UIType.UI_BuyHeroActivities);
			}
			else if (Singleton<UserDataManager>.Instance.mSaleActiveOpen)
			{
				if (UIManager.GetUI(UIType.UI_ChooseSkinPanel) != null)
				{
					UIManager.PopUI(UIType.UI_ChooseSkinPanel);
				}
				UIManager.CreateUI(UIType.UI_ChristmasPanel);
			}
			else if (config.buy == 10)
			{
				if (GzDebug.TEST_NEW_HERO_LOGIC_1220_TEST)
				{
					Debug.LogError("20181220 圣诞版测试新英雄功能");
					if (this.currentSkinObj != null)
					{
						this.setSkinItemIsSelect(this.currentSkinObj, false);
					}
					this.setSkinItemIsSelect(itemObj, true);
				}
			}
			else
			{
				Debugger.LogError("selectSkinItemButtonCallback item buy type error");
			}
		}
		// With both test flags set, the clicked cell is selected after the branches above,
		// whatever its ownership or buy kind.
		if (GzDebug.TEST_NEW_HERO_LOGIC_1220 && GzDebug.TEST_CAN_USE_ALL_HERO)
		{
			if (this.currentSkinObj != null)
			{
				this.setSkinItemIsSelect(this.currentSkinObj, false);
			}
			this.setSkinItemIsSelect(itemObj, true);
		}
	}

	public void goldSkinResponce(bool bSuccess, int errorCode)
	{
		// Called by CommonHttpManager after a gold unlock request, and the coin label is refreshed
		// for every outcome. On success the skin is marked new in HeroSkinManager and the
		// remembered cell replaces the current selection. Error -1 opens the shortfall prompt for
		// gold; any other failure shows a weak-signal tip.
		this.goldLabel.text = Singleton<UserDataManager>.Instance.CoinNum.ToString();
		if (bSuccess)
		{
			// touchSkinObj is cleared when any cell is selected. If a selection happened between the
			// request and this response, nothing is selected here.
			if (this.touchSkinObj == null)
			{
				return;
			}
			SkinItemConfig config = this.getSkinItemConfigByName(this.touchSkinObj.name);
			Singleton<HeroSkinManager>.Instance.SetHeroSkinNew(config.id);
			if (this.currentSkinObj != null)
			{
				this.setSkinItemIsSelect(this.currentSkinObj, false);
			}
			if (this.touchSkinObj != null)
			{
				this.setSkinItemIsSelect(this.touchSkinObj, true);
			}
		}
		else if (errorCode == -1)
		{
			this.showBuyBoard(0);
		}
		else
		{
			Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("server_tips_signal_weak"), new Vector3(0f, Screen.height / 10f * 2f, 0f), false);
		}
	}

	public void diamondSkinResponce(bool bSuccess, int errorCode)
	{
		// Same flow as goldSkinResponce, for diamond unlocks. On error -1 it also sets the
		// purchase-not-enough flag in NativeDataManager after opening the diamond prompt.
		this.diamondLabel.text = Singleton<UserDataManager>.Instance.DiamondNum.ToString();
		if (bSuccess)
		{
			if (this.touchSkinObj == null)
			{
				return;
			}
			SkinItemConfig config = this.getSkinItemConfigByName(this.touchSkinObj.name);
			Singleton<HeroSkinManager>.Instance.SetHeroSkinNew(config.id);
			if (this.currentSkinObj != null)
			{
				this.setSkinItemIsSelect(this.currentSkinObj, false);
			}
			if (this.touchSkinObj != null)
			{
				this.setSkinItemIsSelect(this.touchSkinObj, true);
			}
		}
		else if (errorCode == -1)
		{
			this.showBuyBoard(1);
			Singleton<NativeDataManager>.Instance.SetPurchaseNotEnough(true);
		}
		else
		{
			Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("server_tips_signal_weak"), new Vector3(0f, Screen.height / 10f * 2f, 0f), false);
		}
	}

	private void showBuyBoard(int type)
	{
		// Opens the shortfall prompt. Type 0 (gold) uses mode 5, which shows only the direct-buy
		// button; any other type uses mode 6, with the free-video and buy buttons shown.
		UIClass tipsUI = UIManager.CreateUI(UIType.UI_TeamSelectTips);
		TeamTipsSelected tips = tipsUI.obj.GetComponent<TeamTipsSelected>();
		InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_STORE_ByStore, 4);
		int mode = 5;
		UIType uiType = UIType.UI_GlodCoinStore;
		if (type == 0)
		{
			mode = 5;
			uiType = UIType.UI_DiamondStore;
		}
		else
		{
			mode = 6;
			uiType = UIType.UI_DiamondStore;
		}
		if (mode == 2)
		{
			tips.Button_ok.gameObject.SetActive(false);
			tips.Button_RtBy.gameObject.SetActive(true);
			tips.Button_Cancel.gameObject.SetActive(true);
		}
		if (mode == 5)
		{
			tips.Button_ok.gameObject.SetActive(false);
			tips.Button_ZJBuy.gameObject.SetActive(true);
			tips.Button_Cancel.gameObject.SetActive(false);
			tips.Button_FreeVido.gameObject.SetActive(false);
			tips.Button_Confirm.gameObject.SetActive(false);
		}
		if (mode == 6)
		{
			tips.Button_FreeVido.gameObject.SetActive(true);
			tips.Button_RtBy.gameObject.SetActive(true);
			tips.Button_ok.gameObject.SetActive(false);
		}
		if (tips)
		{
			tips.setTips(mode);
			// Button 1 closes the prompt and opens UI_DiamondStore, which is switched to the gold
			// store for type 0. This panel and the shown tab are passed as the store's return
			// target.
			tips.setButtonCallback(new ButtonCallback(delegate(int tipMode, int button)
			{
				if (button == 1)
				{
					UIManager.PopUI();
					UIClass storeUI = UIManager.CreateUI(uiType);
					StorePanelManager store = storeUI.obj.GetComponent<StorePanelManager>();
					if (type == 0)
					{
						store.SetStoreType(UIType.UI_GlodCoinStore);
					}
					if (store)
					{
						store.SetFromType(UIType.UI_ChooseSkinPanel, this.curSkinTab);
					}
				}
			}));
		}
	}

	public void ButtonClose(GameObject obj)
	{
		// Refreshes the hero-shop red dot, closes this panel and refreshes the start screen's
		// currency. It then reopens fromUI if one was set, or otherwise fires the egg-button
		// refresh event.
		EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshSkinShopRedDot, null);
		UIManager.PopUI();
		this.StartUIShow();
		if (this.fromUI != UIType.UI_None)
		{
			UIManager.CreateUI(this.fromUI);
		}
		else
		{
			EventDispatcher.instance.InvokeEvent(EventNameList.eEventActivityEggBtnRefresh, null);
		}
	}

	private SkinItemConfig getSkinItemConfigByName(string name)
	{
		// Decodes a cell name to its config. The last six digits give the id, which is found by
		// linear search. Name 1003000105 yields id 105; a name that fails to parse, or a blank
		// cell's name, yields 0, which returns null unless some config has id 0.
		int id = 0;
		int.TryParse(name, out id);
		id %= this.initIndexSort;
		for (int i = 0; i < this.skinListCoinfigData.Count; i++)
		{
			SkinItemConfig config = this.skinListCoinfigData[i];
			if (id == config.id)
			{
				return config;
			}
		}
		return null;
	}

	private void initSkinItem(int listIndex, int heroType, SkinItemConfig itemConfig)
	{
		// Creates one cell from the item_skin prefab and fills its encoded name, labels, sprite,
		// prices and skill icons. It also sets the alternating backgrounds by tab, the acquisition
		// buttons by buy kind, and special layouts for certain ids, then applies the selected or
		// unselected state through setSkinItemIsSelect.
		UIGrid grid = null;
		if (heroType == 1)
		{
			grid = this.gridNormal;
		}
		else
		{
			grid = this.gridSuper;
		}
		SkinItemConfig config = itemConfig;
		GameObject itemObj = NGUITools.AddChild(grid.gameObject, Resources.Load("prefab/Skins/item_skin") as GameObject);
		itemObj.name = (this.initValueSort + listIndex * this.initIndexSort + config.id).ToString();
		if (itemConfig == null || itemObj == null || this._skinItemDic == null)
		{
			Debug.LogError("itemconfig == null");
		}
		// Registers the cell for RefreshActivitesHero; skinId must parse as an int or Parse
		// throws.
		this._skinItemDic.Add(int.Parse(itemConfig.skinId), itemObj);
		Transform front = itemObj.transform.FindChild("front");
		UILabel nameLabel = itemObj.transform.FindChild("name").gameObject.GetComponent<UILabel>();
		UISprite heroSprite = front.FindChild("herosprite").gameObject.GetComponent<UISprite>();
		UILabel hpLabel = front.FindChild("hps").GetComponent<UILabel>();
		Transform skills = front.FindChild("skills");
		Transform chooseGold = front.FindChild("choose_gold");
		Transform chooseDiamond = front.FindChild("choose_diamond");
		Transform chooseOk = front.FindChild("choose_ok");
		Transform chooseSelect = front.FindChild("choose_select");
		Transform chooseFirstPay = front.FindChild("choose_firstpay");
		UILabel firstPayLabel = chooseFirstPay.transform.FindChild("button_pay").gameObject.GetComponent<UILabel>();
		UILabel goldPriceLabel = chooseGold.FindChild("coinIcon").gameObject.transform.FindChild("coinNum").GetComponent<UILabel>();
		UILabel diamondPriceLabel = chooseDiamond.FindChild("coinIcon").gameObject.transform.FindChild("coinNum").GetComponent<UILabel>();
		UILabel selectLabel = chooseSelect.FindChild("button_select").GetComponent<UILabel>();
		UILabel desLabel = front.FindChild("des").gameObject.GetComponent<UILabel>();
		Transform redDot = front.FindChild("redot");
		GameObject bg14 = itemObj.transform.FindChild("bg14").gameObject;
		GameObject bg24 = itemObj.transform.FindChild("bg24").gameObject;
		GameObject bg11 = itemObj.transform.FindChild("bg11").gameObject;
		GameObject bg12 = itemObj.transform.FindChild("bg12").gameObject;
		GameObject bg13 = itemObj.transform.FindChild("bg13").gameObject;
		GameObject heroSpriteBg = front.FindChild("herosprite_bg").gameObject;
		GameObject bg21 = itemObj.transform.FindChild("bg21").gameObject;
		GameObject bg22 = itemObj.transform.FindChild("bg22").gameObject;
		GameObject bg23 = itemObj.transform.FindChild("bg23").gameObject;
		GameObject heroSpriteBg2 = front.FindChild("herosprite_bg2").gameObject;
		GameObject freeSp = front.FindChild("freeSp").gameObject;
		GameObject toGetPieceBtn = front.Find("toGetPieceBtn").gameObject;
		// toGetPieceBtn and toGetScore both send the activity data request in OnDoubleDenierClick;
		// toGetHeroBtn opens the egg activity, and compositeBtn returns to fromUI.
		toGetPieceBtn.transform.Find("Label").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("to_get_piece");
		UIEventListener.Get(toGetPieceBtn).onClick = new UIEventListener.VoidDelegate(this.OnDoubleDenierClick);
		GameObject toGetHeroBtn = front.Find("toGetHeroBtn").gameObject;
		toGetHeroBtn.transform.Find("Label").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("to_get_activity_hero");
		UIEventListener.Get(toGetHeroBtn).onClick = new UIEventListener.VoidDelegate(this.OpenEggActivityPanelLogic);
		GameObject compositeBtn = front.Find("compositeBtn").gameObject;
		compositeBtn.transform.Find("Label").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("composite");
		UIEventListener.Get(compositeBtn).onClick = new UIEventListener.VoidDelegate(this.OnCompositeBtn);
		GameObject toGetScoreBtn = front.Find("toGetScore").gameObject;
		UIEventListener.Get(toGetScoreBtn).onClick = new UIEventListener.VoidDelegate(this.OnDoubleDenierClick);
		toGetScoreBtn.transform.Find("Label").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_change");
		// The new tag shows only on new skins the player has not unlocked.
		if (config.skinNew == 1)
		{
			redDot.FindChild("lebel").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("hero_panel_tag_new");
			redDot.gameObject.SetActive(!Singleton<UserDataManager>.Instance.getIsUnlockSkinId(config.id));
		}
		else
		{
			redDot.gameObject.SetActive(false);
		}
		// The name and description come from language ids built from config.id; the sprite name
		// comes from config.skinId.
		nameLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID(string.Format("skin_name_{0}", config.id));
		heroSprite.spriteName = string.Format("char_{0}", config.skinId);
		this.SetSpriteSizeByType(config.spriteType, heroSprite);
		// Both price labels show skinPrice; setSkinItemIsSelect decides which of the two buttons
		// is visible.
		goldPriceLabel.text = config.skinPrice.ToString();
		diamondPriceLabel.text = config.skinPrice.ToString();
		selectLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("button_select");
		desLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID(string.Format("skin_des_{0}", config.id));
		if (firstPayLabel != null)
		{
			firstPayLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("hero_panel_firstpay");
		}
		// choose_ok and choose_select go straight to selection, while the gold and diamond buttons
		// first open a confirmation prompt.
		UIEventListener.Get(chooseOk.gameObject).onClick = new UIEventListener.VoidDelegate(this.selectSkinItemButtonCallback);
		UIEventListener.Get(chooseSelect.gameObject).onClick = new UIEventListener.VoidDelegate(this.selectSkinItemButtonCallback);
		UIEventListener.Get(chooseGold.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnPurchaseButtonClick);
		UIEventListener.Get(chooseDiamond.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnPurchaseButtonClick);
		UIEventListener.Get(chooseFirstPay.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickFirstChargeBtn);
		hpLabel.text = config.hp.ToString();
		int skillCount = 0;
		if (this.skillConfigItem != null)
		{
			// skillIds is semicolon-separated and empty entries are skipped, so "11;12;" fills two
			// slots. Each non-empty id takes the next slot even when skillConfigItem lacks it,
			// which leaves that slot's default icon. The first slot shows the weapon icon and
			// texts instead when the config has one.
			string[] skillIds = config.skillIds.Split(new char[]
			{
				';'
			});
			if (skills)
			{
				int iconIndex = 0;
				for (int i = 0; i < skillIds.Length; i++)
				{
					string skillKey = skillIds[i];
					if (skillKey != string.Empty)
					{
						skillCount++;
						if (this.skillConfigItem.ContainsKey(int.Parse(skillKey)))
						{
							SkillData skillData = this.skillConfigItem[int.Parse(skillKey)];
							Transform skillIcon = skills.FindChild("skillicon" + (iconIndex + 1));
							Transform back = itemObj.transform.FindChild("back");
							Transform info = back.FindChild("info" + (iconIndex + 1));
							info.gameObject.SetActive(true);
							Transform infoName = info.FindChild("name");
							// Renaming the icons to 1, 2 and 3 lets skillItemOnPress map an icon
							// to its info label by name.
							skillIcon.gameObject.name = (iconIndex + 1).ToString();
							if (iconIndex == 0 && config.hasWiQiIcon())
							{
								skillIcon.GetComponent<UIButton>().normalSprite = config.wuqi_icon;
								skillIcon.GetComponent<UISprite>().spriteName = config.wuqi_icon;
								infoName.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("weapon_content_title_" + config.wuqi_icon);
								info.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("weapon_content_des_" + config.wuqi_icon);
							}
							else
							{
								skillIcon.GetComponent<UIButton>().normalSprite = skillData.icon;
								skillIcon.GetComponent<UISprite>().spriteName = skillData.icon;
								infoName.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("skill_content_title_" + skillData.ContentID);
								info.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("skill_content_des_" + skillData.ContentID);
							}
						}
						iconIndex++;
					}
				}
				// Destroys the unused icon slots from the last one down: with two filled slots
				// only skillicon3 is removed, and with one, skillicon3 and skillicon2.
				for (int j = 0; j < 3 - iconIndex; j++)
				{
					Transform unusedIcon = skills.FindChild("skillicon" + (3 - j));
					NGUITools.Destroy(unusedIcon.gameObject);
				}
			}
		}
		// isCurrent marks the skin that UserDataManager holds as chosen.
		bool isCurrent = config.id == Singleton<UserDataManager>.Instance.getSkinId();
		bool isEven = false;
		// Normal cells use bg14 plus bg11 or bg12, alternating by even or odd listIndex. Super
		// cells use bg24 and bg23 plus bg21 or bg22. Each tab's hero backdrop shows only on the
		// current skin.
		if (listIndex % 2 == 0)
		{
			isEven = true;
		}
		bg14.SetActive((heroType == 1));
		bg11.SetActive((heroType == 1 && isEven));
		bg12.SetActive((heroType == 1 && !isEven));
		bg13.SetActive(false);
		heroSpriteBg.SetActive(heroType == 1 && isCurrent);
		bg24.SetActive((heroType != 1));
		bg21.SetActive((heroType != 1 && isEven));
		bg22.SetActive((heroType != 1 && !isEven));
		bg23.SetActive((heroType != 1));
		heroSpriteBg2.SetActive((heroType != 1 && isCurrent));
		// The buttons for kind 8 (score) and kind 7 (hero activity) show only while the hero is
		// not owned.
		toGetScoreBtn.SetActive(config.buy == 8 && !Singleton<HeroSkinManager>.Instance.isHasHero(config.id));
		toGetHeroBtn.SetActive(config.buy == 7 && !Singleton<HeroSkinManager>.Instance.isHasHero(config.id));
		// Kind 6 is built from pieces. With fewer pieces owned than pieceNum, the get-piece button
		// shows; otherwise the composite button shows. For example, owning 12 of 30 needed shows
		// get-piece. Without a piece config both stay hidden and the count check is skipped.
		if (config.buy == 6 && !Singleton<HeroSkinManager>.Instance.isHasHero(config.id))
		{
			SkinHeroPieceDicItem pieceItem = Singleton<SkinHeroPieceDicManager>.Instance.GetSkinHeroPieceDicItem(config.id);
			int pieceId = 0;
			if (pieceItem != null)
			{
				pieceId = pieceItem.pieceId;
			}
			else
			{
				Debug.LogError("shpdi == null" + config.id + "请检查 skin_piece_config 表是否存在");
			}
			PropVarDataItem propItem = Singleton<PropVarDataManger>.Instance.GetPropVarDataItemOfPropId(pieceId);
			int pieceCount = 0;
			if (propItem != null)
			{
				pieceCount = propItem.propNum;
			}
			if (pieceItem == null)
			{
				toGetPieceBtn.SetActive(false);
				compositeBtn.gameObject.SetActive(false);
				Debug.LogError("数据不存在 保证能执行");
			}
			else if (pieceCount < pieceItem.pieceNum)
			{
				toGetPieceBtn.SetActive(true);
			}
			else
			{
				compositeBtn.gameObject.SetActive(true);
			}
		}
		// Ids 203 and 204 take the special colors from HeroSkinManager and the alternate info
		// block.
		if (config.id == 203 || config.id == 204)
		{
			bg11.GetComponent<UISprite>().color = Singleton<HeroSkinManager>.Instance.specialSurfaceColor;
			bg11.transform.Find("bluetitle").GetComponent<UISprite>().color = Singleton<HeroSkinManager>.Instance.specialNameBgColor;
			bg12.GetComponent<UISprite>().color = Singleton<HeroSkinManager>.Instance.specialSurfaceColor;
			bg12.transform.Find("bluetitle").GetComponent<UISprite>().color = Singleton<HeroSkinManager>.Instance.specialNameBgColor;
			bg13.GetComponent<UISprite>().color = Singleton<HeroSkinManager>.Instance.specialSurfaceColor;
			bg13.transform.Find("bluetitle").GetComponent<UISprite>().color = Singleton<HeroSkinManager>.Instance.specialNameBgColor;
			bg14.GetComponent<UISprite>().color = Singleton<HeroSkinManager>.Instance.specialBgColor;
			front.FindChild("info").gameObject.SetActive(false);
			front.FindChild("info_christmas").gameObject.SetActive(true);
		}
		// This chain gives three fixed cases their own backgrounds and button text. Each shows
		// choose_select once unlocked; otherwise it shows the activity button or a text on how to
		// get the skin, depending on whether its activity is open.
		if (config.buy == 4 && config.id == 153)
		{
			front.FindChild("info").gameObject.SetActive(false);
			front.FindChild("info_christmas").gameObject.SetActive(true);
			itemObj.transform.FindChild("bg_SpringFestival").gameObject.SetActive(true);
			itemObj.transform.FindChild("bg_SpringFestival_f").gameObject.SetActive(true);
			itemObj.transform.FindChild("front/choose_christmas/button_pay").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("christmas_hero_tid_2");
			if (Singleton<UserDataManager>.Instance.getIsUnlockSkinId(config.id))
			{
				chooseSelect.gameObject.SetActive(true);
			}
			else
			{
				chooseSelect.gameObject.SetActive(false);
				if (Singleton<BuyHeroActivitiesDataManager>.Instance.IsOpen)
				{
					GameObject chooseChristmas = front.FindChild("choose_christmas").gameObject;
					chooseChristmas.SetActive(true);
					UIEventListener.Get(chooseChristmas).onClick = new UIEventListener.VoidDelegate(this.selectSkinItemButtonCallback);
					UILabel activityDes = front.FindChild("des").GetComponent<UILabel>();
					activityDes.gameObject.SetActive(true);
					activityDes.text = Singleton<LanguageManager>.Instance.getLanguageByTID("christmas_hero_tid_2");
				}
				else
				{
					UILabel activityDes = front.FindChild("des").GetComponent<UILabel>();
					activityDes.gameObject.SetActive(true);
					activityDes.text = Singleton<LanguageManager>.Instance.getLanguageByTID("login_activity_obtain_desc_nyear");
				}
			}
		}
		else if (config.buy == 5 && config.id == 154)
		{
			front.FindChild("info").gameObject.SetActive(false);
			itemObj.transform.FindChild("bg_Valentine_f").gameObject.SetActive(true);
			itemObj.transform.FindChild("front/choose_christmas/button_pay").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("login_activity_obtain_button");
			itemObj.transform.FindChild("bg_Valentine").gameObject.SetActive(true);
			front.FindChild("info_christmas").gameObject.SetActive(true);
			front.FindChild("des").gameObject.SetActive(false);
			if (Singleton<UserDataManager>.Instance.getIsUnlockSkinId(config.id))
			{
				chooseSelect.gameObject.SetActive(true);
			}
			else
			{
				chooseSelect.gameObject.SetActive(false);
				if (Singleton<UserDataManager>.Instance.mSaleActiveOpen)
				{
					GameObject chooseChristmas = front.FindChild("choose_christmas").gameObject;
					chooseChristmas.SetActive(true);
					UIEventListener.Get(chooseChristmas).onClick = new UIEventListener.VoidDelegate(this.selectSkinItemButtonCallback);
					UILabel activityDes = front.FindChild("des").GetComponent<UILabel>();
					activityDes.gameObject.SetActive(true);
					activityDes.text = Singleton<LanguageManager>.Instance.getLanguageByTID("christmas_hero_tid_2");
				}
				else
				{
					UILabel activityDes = front.FindChild("des").GetComponent<UILabel>();
					activityDes.gameObject.SetActive(true);
					activityDes.text = Singleton<LanguageManager>.Instance.getLanguageByTID("login_activity_obtain_desc_valentine");
				}
			}
		}
		else if (config.id == 152 || config.id == 151 || config.id == 201)
		{
			front.FindChild("info").gameObject.SetActive(false);
			itemObj.transform.FindChild("bg_christmas").gameObject.SetActive(true);
			itemObj.transform.FindChild("front/choose_christmas/button_pay").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("christmas_hero_tid_2");
			itemObj.transform.FindChild("bg_christmas_f").gameObject.SetActive(true);
			front.FindChild("info_christmas").gameObject.SetActive(true);
			if (Singleton<UserDataManager>.Instance.getIsUnlockSkinId(config.id))
			{
				chooseSelect.gameObject.SetActive(true);
			}
			else
			{
				chooseSelect.gameObject.SetActive(false);
				// While the double-egg activity is open, the description is hidden and the
				// acquisition buttons set above stay; otherwise the text shows and those buttons
				// are hidden.
				if (Singleton<BoxEggActivityVarSystem>.Instance.IsDoubleEggOpen())
				{
					UILabel activityDes = front.FindChild("des").GetComponent<UILabel>();
					activityDes.gameObject.SetActive(false);
				}
				else
				{
					UILabel activityDes = front.FindChild("des").GetComponent<UILabel>();
					activityDes.gameObject.SetActive(true);
					activityDes.text = Singleton<LanguageManager>.Instance.getLanguageByTID("login_activity_obtain_desc");
					toGetHeroBtn.gameObject.SetActive(false);
					toGetPieceBtn.gameObject.SetActive(false);
					toGetScoreBtn.gameObject.SetActive(false);
				}
			}
		}
		// Runs after the chain above, so for id 151 with buy 4 these settings are applied last,
		// and choose_christmas stays hidden.
		if (config.buy == 4 && config.id == 151)
		{
			front.FindChild("info").gameObject.SetActive(false);
			itemObj.transform.FindChild("bg_christmas").gameObject.SetActive(true);
			itemObj.transform.FindChild("bg_christmas_f").gameObject.SetActive(true);
			front.FindChild("info_christmas").gameObject.SetActive(true);
			itemObj.transform.FindChild("front/choose_christmas/button_pay").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("christmas_hero_tid_2");
			if (Singleton<UserDataManager>.Instance.getIsUnlockSkinId(config.id))
			{
				chooseSelect.gameObject.SetActive(true);
			}
			else
			{
				chooseSelect.gameObject.SetActive(false);
				if (Singleton<BuyHeroActivitiesDataManager>.Instance.IsOpen)
				{
					GameObject chooseChristmas = front.FindChild("choose_christmas").gameObject;
					chooseChristmas.SetActive(false);
					UIEventListener.Get(chooseChristmas).onClick = new UIEventListener.VoidDelegate(this.selectSkinItemButtonCallback);
					UILabel activityDes = front.FindChild("des").GetComponent<UILabel>();
					activityDes.gameObject.SetActive(true);
					activityDes.text = Singleton<LanguageManager>.Instance.getLanguageByTID("login_activity_obtain_desc");
				}
				else
				{
					UILabel activityDes = front.FindChild("des").GetComponent<UILabel>();
					activityDes.gameObject.SetActive(true);
					activityDes.text = Singleton<LanguageManager>.Instance.getLanguageByTID("login_activity_obtain_desc");
				}
			}
		}
		// Applies the selected or unselected state, which also decides which choose and price
		// buttons are visible.
		this.setSkinItemIsSelect(itemObj, isCurrent);
		// While the new-player card is open and not expired, gold skins can be selected for free:
		// the gold button is hidden and non-current cells show select. The free tag appears unless
		// getIsUnlockSkinIdNeedLogic reports the skin unlocked.
		if (Singleton<UserDataManager>.Instance.GetNewCardIsOpen() && !Singleton<UserDataManager>.Instance.NewPlayerCardIsOverTime() && config.buy == 1)
		{
			if (isCurrent)
			{
				chooseGold.gameObject.SetActive(false);
			}
			else
			{
				chooseGold.gameObject.SetActive(false);
				chooseSelect.gameObject.SetActive(true);
			}
			if (!Singleton<UserDataManager>.Instance.getIsUnlockSkinIdNeedLogic(config.id))
			{
				freeSp.gameObject.SetActive(Singleton<UserDataManager>.Instance.GetNewCardIsOpen());
			}
		}
		// Test flags make buy 10 skins, or all skins, show the select button.
		if (GzDebug.TEST_NEW_HERO_LOGIC_1220_TEST)
		{
			if (config.buy == 10 || GzDebug.TEST_CAN_USE_ALL_HERO)
			{
				chooseSelect.gameObject.SetActive(true);
			}
		}
	}

	private void RefreshActivitesHero(int skinId)
	{
		// Deselects the current cell and selects the one registered under skinId; an unknown id
		// leaves the selection unchanged.
		GameObject item = null;
		if (!this._skinItemDic.TryGetValue(skinId, out item))
		{
			return;
		}
		this.setSkinItemIsSelect(this.currentSkinObj, false);
		this.setSkinItemIsSelect(item, true);
	}

	private void initNullSkinItem(int listIndex, int heroType)
	{
		// Creates a padding cell with its animation disabled, every visual part hidden and an
		// empty name label; its name encodes listIndex with id 0.
		UIGrid grid = null;
		if (heroType == 1)
		{
			grid = this.gridNormal;
		}
		else
		{
			grid = this.gridSuper;
		}
		GameObject itemObj = NGUITools.AddChild(grid.gameObject, Resources.Load("prefab/Skins/item_skin") as GameObject);
		itemObj.GetComponent<skinItemAni>().enabled = false;
		itemObj.name = (this.initValueSort + listIndex * this.initIndexSort).ToString();
		itemObj.transform.FindChild("front").gameObject.SetActive(false);
		itemObj.transform.FindChild("back").gameObject.SetActive(false);
		itemObj.transform.FindChild("bg14").gameObject.SetActive(false);
		itemObj.transform.FindChild("bg24").gameObject.SetActive(false);
		itemObj.transform.FindChild("bg11").gameObject.SetActive(false);
		itemObj.transform.FindChild("bg12").gameObject.SetActive(false);
		itemObj.transform.FindChild("bg13").gameObject.SetActive(false);
		itemObj.transform.FindChild("bg21").gameObject.SetActive(false);
		itemObj.transform.FindChild("bg22").gameObject.SetActive(false);
		itemObj.transform.FindChild("bg23").gameObject.SetActive(false);
		itemObj.transform.FindChild("name").GetComponent<UILabel>().text = string.Empty;
	}

	private void setSkinItemIsSelect(GameObject itemObj, bool isSelect)
	{
		// Sets a cell's look and buttons for the selected or unselected state. On selection it
		// records the cell as currentSkinObj and saves its id and resource id in UserDataManager.
		// The grid is identified by the parent's name, and the cell's position comes from
		// UIGrid.GetIndex, which picks the alternating background.
		if (!itemObj)
		{
			Debugger.LogError("setSkinItemIsSelect param is null");
		}
		int gridType = 0;
		if (itemObj.transform.parent.name == "NormalGrid")
		{
			gridType = 1;
		}
		else if (itemObj.transform.parent.name == "SuperGrid")
		{
			gridType = 2;
		}
		int index = itemObj.transform.parent.GetComponent<UIGrid>().GetIndex(itemObj.transform);
		Transform front = itemObj.transform.FindChild("front");
		GameObject bg11 = itemObj.transform.FindChild("bg11").gameObject;
		GameObject bg12 = itemObj.transform.FindChild("bg12").gameObject;
		GameObject bg13 = itemObj.transform.FindChild("bg13").gameObject;
		GameObject heroSpriteBg = front.FindChild("herosprite_bg").gameObject;
		GameObject bg21 = itemObj.transform.FindChild("bg21").gameObject;
		GameObject bg22 = itemObj.transform.FindChild("bg22").gameObject;
		GameObject bg23 = itemObj.transform.FindChild("bg23").gameObject;
		GameObject heroSpriteBg2 = front.FindChild("herosprite_bg2").gameObject;
		GameObject chooseGold = front.FindChild("choose_gold").gameObject;
		GameObject chooseDiamond = front.FindChild("choose_diamond").gameObject;
		GameObject chooseOk = front.FindChild("choose_ok").gameObject;
		GameObject chooseSelect = front.FindChild("choose_select").gameObject;
		GameObject des = front.FindChild("des").gameObject;
		GameObject chooseFirstPay = front.FindChild("choose_firstpay").gameObject;
		Transform redDot = front.FindChild("redot");
		GameObject freeSp = front.FindChild("freeSp").gameObject;
		GameObject toGetPieceBtn = front.Find("toGetPieceBtn").gameObject;
		GameObject toGetHeroBtn = front.Find("toGetHeroBtn").gameObject;
		GameObject compositeBtn = front.Find("compositeBtn").gameObject;
		GameObject toGetScoreBtn = front.Find("toGetScore").gameObject;
		// Selecting hides all four acquisition buttons; deselecting leaves them as they were.
		if (isSelect)
		{
			toGetPieceBtn.SetActive(false);
			toGetHeroBtn.SetActive(false);
			compositeBtn.SetActive(false);
			toGetScoreBtn.SetActive(false);
		}
		compositeBtn.transform.Find("Label").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("composite");
		if (!bg11 || !bg12 || !bg13 || !heroSpriteBg || !bg21 || !bg22 || !bg23 || !heroSpriteBg2 || !chooseGold || !chooseDiamond || !chooseOk || !chooseSelect || !des || !chooseFirstPay)
		{
			Debugger.LogError("setSkinItemIsSelect initSkinUI error");
		}
		GameObject normalBg = null;
		GameObject selectBg = null;
		GameObject heroBg = null;
		SkinItemConfig config = this.getSkinItemConfigByName(itemObj.name);
		if (config == null)
		{
			Debugger.LogError("setSkinItemIsSelect config id error" + itemObj.name);
		}
		// Kind 4 uses the spring festival backdrop, while kind 5 and ids 151, 152 and 201 use the
		// Christmas backdrop. In both, choose_select toggles only for unlocked skins.
		if (config.buy == 4)
		{
			front.FindChild("herosprite_bg_SpringFestival").gameObject.SetActive(isSelect);
			chooseOk.SetActive(isSelect);
			heroSpriteBg.SetActive(false);
			heroSpriteBg2.SetActive(false);
			if (Singleton<UserDataManager>.Instance.getIsUnlockSkinId(config.id))
			{
				chooseSelect.SetActive(!isSelect);
			}
			if (isSelect)
			{
				front.FindChild("choose_christmas").gameObject.SetActive(false);
				this.currentSkinObj = itemObj;
				Singleton<UserDataManager>.Instance.setSkinId(config.id);
				Singleton<UserDataManager>.Instance.SetSkinResID(int.Parse(config.skinId));
			}
		}
		else if (config.buy == 5 || config.id == 152 || config.id == 151 || config.id == 201)
		{
			front.FindChild("herosprite_bg_christmas").gameObject.SetActive(isSelect);
			chooseOk.SetActive(isSelect);
			heroSpriteBg.SetActive(false);
			heroSpriteBg2.SetActive(false);
			if (Singleton<UserDataManager>.Instance.getIsUnlockSkinId(config.id))
			{
				chooseSelect.SetActive(!isSelect);
			}
			if (isSelect)
			{
				front.FindChild("choose_christmas").gameObject.SetActive(false);
				this.currentSkinObj = itemObj;
				Singleton<UserDataManager>.Instance.setSkinId(config.id);
				Singleton<UserDataManager>.Instance.SetSkinResID(int.Parse(config.skinId));
			}
		}
		else
		{
			// In this general branch, the background pair and highlight depend on the grid; ids
			// 203 and 204 use the Christmas highlight instead of the tab's hero backdrop.
			if (gridType == 1)
			{
				normalBg = ((index % 2 == 0) ? bg11 : bg12);
				selectBg = bg13;
				heroBg = heroSpriteBg;
				if (config.id == 203 || config.id == 204)
				{
					front.FindChild("herosprite_bg_christmas").gameObject.SetActive(isSelect);
					front.FindChild("herosprite_bg").gameObject.SetActive(false);
				}
				else
				{
					heroSpriteBg.SetActive(isSelect);
				}
			}
			else if (gridType == 2)
			{
				normalBg = ((index % 2 == 0) ? bg21 : bg22);
				selectBg = bg23;
				heroBg = heroSpriteBg2;
				if (config.id == 203 || config.id == 204)
				{
					front.FindChild("herosprite_bg_christmas").gameObject.SetActive(isSelect);
					front.FindChild("herosprite_bg2").gameObject.SetActive(false);
				}
				else
				{
					heroSpriteBg2.SetActive(isSelect);
				}
			}
			else
			{
				Debugger.LogError("setSkinItemIsSelect curSkinTab error!");
			}
			if (config.id == 203 || config.id == 204)
			{
				front.FindChild("herosprite_bg_christmas").gameObject.SetActive(isSelect);
				front.FindChild("herosprite_bg").gameObject.SetActive(false);
				front.FindChild("herosprite_bg2").gameObject.SetActive(false);
			}
			else
			{
				heroBg.SetActive(isSelect);
			}
			selectBg.SetActive(isSelect);
			normalBg.SetActive(!isSelect);
			// Selection shows only the OK button and clears touchSkinObj, so an unlock response
			// that arrives afterwards selects nothing.
			if (isSelect)
			{
				redDot.gameObject.SetActive(false);
				this.currentSkinObj = itemObj;
				this.touchSkinObj = null;
				chooseOk.SetActive(true);
				chooseGold.SetActive(false);
				chooseDiamond.SetActive(false);
				chooseSelect.SetActive(false);
				des.SetActive(false);
				chooseFirstPay.SetActive(false);
				selectBg.SetActive(isSelect);
				Singleton<UserDataManager>.Instance.setSkinId(config.id);
				Singleton<UserDataManager>.Instance.SetSkinResID(int.Parse(config.skinId));
				Debugger.Log("lena choose: skinid: " + config.id + "...." + config.skinId);
			}
			else
			{
				// When unselected, kind 0 shows the description, 1 the gold button, 2 the diamond
				// button and 3 the first-pay button. An unlocked skin shows select instead, and
				// the new-player card and test flags can override again. Other kinds leave these
				// buttons unchanged.
				chooseOk.SetActive(false);
				chooseSelect.SetActive(false);
				if (config.buy == 0)
				{
					des.SetActive(true);
					chooseGold.SetActive(false);
					chooseDiamond.SetActive(false);
					chooseFirstPay.SetActive(false);
				}
				else if (config.buy == 1)
				{
					des.SetActive(false);
					chooseGold.SetActive(true);
					chooseDiamond.SetActive(false);
					chooseFirstPay.SetActive(false);
				}
				else if (config.buy == 2)
				{
					des.SetActive(false);
					chooseGold.SetActive(false);
					chooseDiamond.SetActive(true);
					chooseFirstPay.SetActive(false);
				}
				else if (config.buy == 3)
				{
					des.SetActive(false);
					chooseGold.SetActive(false);
					chooseDiamond.SetActive(false);
					chooseFirstPay.SetActive(true);
				}
				if (Singleton<UserDataManager>.Instance.getIsUnlockSkinId(config.id))
				{
					redDot.gameObject.SetActive(false);
					chooseSelect.SetActive(true);
					chooseGold.SetActive(false);
					chooseDiamond.SetActive(false);
					des.SetActive(false);
					chooseFirstPay.SetActive(false);
				}
				if (Singleton<UserDataManager>.Instance.GetNewCardIsOpen() && !Singleton<UserDataManager>.Instance.NewPlayerCardIsOverTime() && config.buy == 1)
				{
					if (isSelect)
					{
						chooseGold.SetActive(false);
					}
					else
					{
						chooseGold.SetActive(false);
						chooseSelect.SetActive(true);
					}
					if (!Singleton<UserDataManager>.Instance.getIsUnlockSkinId(config.id))
					{
						freeSp.gameObject.SetActive(Singleton<UserDataManager>.Instance.GetNewCardIsOpen());
					}
				}
				if (GzDebug.TEST_NEW_HERO_LOGIC_1220_TEST && (config.buy == 10 || GzDebug.TEST_CAN_USE_ALL_HERO))
				{
					redDot.gameObject.SetActive(false);
					chooseSelect.SetActive(true);
					chooseGold.SetActive(false);
					chooseDiamond.SetActive(false);
					des.SetActive(false);
					chooseFirstPay.SetActive(false);
				}
			}
		}
	}

	public void normalBarClick(GameObject obj)
	{
		// Ignores clicks on the tab already shown. Switching marks the normal tab's new marker as
		// seen and clears the super tab's scroll offset, so that tab reopens at its top. It then
		// swaps the highlighted bar and rebuilds the normal tab's order and scroll.
		if (this.curSkinTab == 1)
		{
			return;
		}
		Singleton<NativeDataManager>.Instance.showNewSkinTabOver(1);
		this.m_fSuperScroviewOffset = 0f;
		this.titleBar1.transform.FindChild("titlebg_on").gameObject.SetActive(true);
		this.titleBar2.transform.FindChild("titlebg_on").gameObject.SetActive(false);
		this.curSkinTab = 1;
		this.refreshScrollViewWithType();
	}

	public void superBarClick(GameObject obj)
	{
		// Mirrors normalBarClick for the super tab, and also hides the super tab's new badge once
		// the tab is visited.
		if (this.curSkinTab == 2)
		{
			return;
		}
		Singleton<NativeDataManager>.Instance.showNewSkinTabOver(2);
		this.m_fNormalScroviewOffset = 0f;
		this.titleBar1.transform.FindChild("titlebg_on").gameObject.SetActive(false);
		this.titleBar2.transform.FindChild("titlebg_on").gameObject.SetActive(true);
		this.curSkinTab = 2;
		if (this.titleBar2.transform.FindChild("redot").gameObject.activeInHierarchy)
		{
			this.titleBar2.transform.FindChild("redot").gameObject.SetActive(false);
		}
		this.refreshScrollViewWithType();
	}

	private void StartUIShow()
	{
		// Refreshes the coin and diamond display on the start screen's login panel, if that screen
		// exists; called whenever this panel closes itself.
		GameObject startUI = UIManager.GetUI(UIType.UI_Start);
		if (startUI)
		{
			LoginPanelManager loginPanel = startUI.GetComponent<LoginPanelManager>();
			if (loginPanel)
			{
				loginPanel.showGoldAndDiamondUI();
			}
		}
	}

	private void skillItemOnPress(GameObject go, bool state)
	{
		// Shows the info label whose number matches the pressed icon's name while pressed, and
		// hides it on release; icon names must be numbers, as initSkinItem sets them.
		int index = int.Parse(go.name);
		Transform info = go.transform.parent.FindChild("info" + index);
		if (state)
		{
			if (info && !info.gameObject.activeInHierarchy)
			{
				info.gameObject.SetActive(true);
			}
		}
		else if (info && info.gameObject.activeInHierarchy)
		{
			info.gameObject.SetActive(false);
		}
	}

	public void refreshCoinAndDiamond()
	{
		// Re-reads both balances from UserDataManager.
		this.goldLabel.text = Singleton<UserDataManager>.Instance.CoinNum.ToString();
		this.diamondLabel.text = Singleton<UserDataManager>.Instance.DiamondNum.ToString();
	}

	public void OnPurchaseButtonClick(GameObject gameObj)
	{
		// Asks for confirmation in mode 7 with the cell's config before unlocking, where button 0
		// cancels. The choice is reported as button + 1. Any other button runs
		// selectSkinItemButtonCallback with the same clicked object, whose grandparent is the
		// cell.
		UIClass tipsUI = UIManager.CreateUI(UIType.UI_TeamSelectTips);
		TeamTipsSelected tips = tipsUI.obj.GetComponent<TeamTipsSelected>();
		tips.Button_ZJBuy.gameObject.SetActive(false);
		GameObject itemObj = gameObj.transform.parent.parent.gameObject;
		SkinItemConfig skinConfig = this.getSkinItemConfigByName(itemObj.name);
		tips.config = skinConfig;
		tips.setTips(7);
		tips.setButtonCallback(delegate(int mode, int button)
		{
			InfocUtils.ReportTwoConfirm((byte)(button + 1));
			if (button == 0)
			{
				return;
			}
			this.selectSkinItemButtonCallback(gameObj);
		});
	}

	public void SetFromUI(UIType uitype)
	{
		// Sets the panel that ButtonClose and OnCompositeBtn reopen.
		this.fromUI = uitype;
	}

	private void OnCompositeBtn(GameObject obj)
	{
		// Leaves for fromUI when the skin has a piece config, and gives a ChooseHeroPanel found
		// there the config id as initId. With fromUI set to UI_None, this panel closes and nothing
		// opens.
		GameObject itemObj = obj.transform.parent.parent.gameObject;
		SkinItemConfig config = this.getSkinItemConfigByName(itemObj.name);
		SkinHeroPieceDicItem pieceItem = Singleton<SkinHeroPieceDicManager>.Instance.GetSkinHeroPieceDicItem(config.id);
		Debugger.LogError(pieceItem == null);
		if (pieceItem != null)
		{
			EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshSkinShopRedDot, null);
			UIManager.PopUI();
			this.StartUIShow();
			if (this.fromUI != UIType.UI_None)
			{
				UIClass fromUIClass = UIManager.CreateUI(this.fromUI);
				ChooseHeroPanel heroPanel = fromUIClass.obj.GetComponent<ChooseHeroPanel>();
				if (heroPanel)
				{
					heroPanel.initId = config.id;
				}
			}
		}
	}

	public void OpenEggActivityPanelLogic(GameObject obj)
	{
		// Shows an expired tip unless the box egg activity is active (boxIsActive 1); otherwise it
		// swaps this panel for the egg activity panel.
		if (Singleton<BoxEggActivityVarSystem>.Instance.boxIsActive != 1)
		{
			Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("board_expired_tips"), new Vector3(0f, GameConfigs.height / 10f * 2f, 0f), false);
			return;
		}
		UIManager.PopUI();
		this.StartUIShow();
		UIManager.CreateUI(UIType.UI_ActivityEggPanel);
	}

	public void ShowActivityPanelLogic(NetData netData)
	{
		// Copies the scores and achievement progress of the double-egg and weekend activities from
		// the server reply into their managers, then swaps this panel for the egg activity panel.
		// Each part is applied only when present; only a null reply or payload stops the panel
		// switch.
		UIManager.showLoading(false);
		if (netData != null && netData._data != null)
		{
			SyncActivityDataBase syncData = JsonMapper.ToObject<SyncActivityDataBase>(netData._data);
			Debugger.LogError(syncData.data == null || syncData.data.activityOfChrisAndNewYear == null);
			if (syncData.data != null)
			{
				if (syncData.data.activityOfChrisAndNewYear != null)
				{
					Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum = syncData.data.activityOfChrisAndNewYear.doubleEggActivityScore;
					Debugger.LogError("DoubleEggActivityVarDataManger.Instance.activityNum" + Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum);
					Debugger.LogError("data.acitivityOfChrisAndNewYear.doubleEggActivityScore" + syncData.data.activityOfChrisAndNewYear.doubleEggActivityScore);
					for (int i = 0; i < syncData.data.activityOfChrisAndNewYear.doubleActivityAchievementContent.Length; i++)
					{
						DoubleActivityAchievementContent content = syncData.data.activityOfChrisAndNewYear.doubleActivityAchievementContent[i];
						DoubleEggAchievementVarDataItem achievement = Singleton<DoubleEggActivityVarDataManger>.Instance.GetEggAchievementVarDataItem(content.achievementId);
						achievement.achievementProgress = content.achievementProgress;
						achievement.achievementStatus = content.achievementStatus;
					}
				}
				if (syncData.data.acitivityOfWeekend != null)
				{
					Singleton<WeekendActivityVarManger>.Instance.weekendScoreNum = syncData.data.acitivityOfWeekend.weekendScore;
					for (int j = 0; j < syncData.data.acitivityOfWeekend.weekendAchievementContent.Length; j++)
					{
						DoubleActivityAchievementContent weekendContent = syncData.data.acitivityOfWeekend.weekendAchievementContent[j];
						DoubleEggAchievementVarDataItem weekendAchievement = Singleton<WeekendActivityVarManger>.Instance.GetWeekendAchievementVarDataItem(weekendContent.achievementId);
						weekendAchievement.achievementProgress = weekendContent.achievementProgress;
						weekendAchievement.achievementStatus = weekendContent.achievementStatus;
					}
				}
			}
			UIManager.PopUI();
			this.StartUIShow();
			UIManager.CreateUI(UIType.UI_ActivityEggPanel);
		}
	}

	public void OnDoubleDenierClick(GameObject obj)
	{
		// Requests activity data for the user; OpenDoubleDenierLogic handles the reply.
		UIManager.showLoading(true);
		JsonObject json = new JsonObject();
		json.encode("user", Singleton<UserDataManager>.Instance.UserId);
		string result = Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_Get_Activity_data, json, string.Empty, new NetManager.EventHandler(this.OpenDoubleDenierLogic));
	}

	public void OpenDoubleDenierLogic(NetData netData)
	{
		// Unlike ShowActivityPanelLogic, this needs both activity parts. A missing part shows a
		// not-yet-begun tip and stays on this panel, although the double-egg data is already
		// stored when only the weekend part is missing. Missing reply data shows an expired tip.
		// With both parts present, it selects activity 2 and swaps this panel for the
		// double-denier panel.
		UIManager.showLoading(false);
		if (netData != null && netData._data != null)
		{
			SyncActivityDataBase syncData = JsonMapper.ToObject<SyncActivityDataBase>(netData._data);
			if (syncData.data != null)
			{
				if (syncData.data.activityOfChrisAndNewYear != null)
				{
					Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum = syncData.data.activityOfChrisAndNewYear.doubleEggActivityScore;
					Debugger.LogError("DoubleEggActivityVarDataManger.Instance.activityNum" + Singleton<DoubleEggActivityVarDataManger>.Instance.activityNum);
					Debugger.LogError("data.acitivityOfChrisAndNewYear.doubleEggActivityScore" + syncData.data.activityOfChrisAndNewYear.doubleEggActivityScore);
					for (int i = 0; i < syncData.data.activityOfChrisAndNewYear.doubleActivityAchievementContent.Length; i++)
					{
						DoubleActivityAchievementContent content = syncData.data.activityOfChrisAndNewYear.doubleActivityAchievementContent[i];
						DoubleEggAchievementVarDataItem achievement = Singleton<DoubleEggActivityVarDataManger>.Instance.GetEggAchievementVarDataItem(content.achievementId);
						achievement.achievementProgress = content.achievementProgress;
						achievement.achievementStatus = content.achievementStatus;
					}
				}
				else
				{
					Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("activity_time_is_not_begin"), new Vector3(0f, Screen.height / 10f * 2f, 0f), false);
					return;
				}
				if (syncData.data.acitivityOfWeekend != null)
				{
					Singleton<WeekendActivityVarManger>.Instance.weekendScoreNum = syncData.data.acitivityOfWeekend.weekendScore;
					for (int j = 0; j < syncData.data.acitivityOfWeekend.weekendAchievementContent.Length; j++)
					{
						DoubleActivityAchievementContent weekendContent = syncData.data.acitivityOfWeekend.weekendAchievementContent[j];
						DoubleEggAchievementVarDataItem weekendAchievement = Singleton<WeekendActivityVarManger>.Instance.GetWeekendAchievementVarDataItem(weekendContent.achievementId);
						weekendAchievement.achievementProgress = weekendContent.achievementProgress;
						weekendAchievement.achievementStatus = weekendContent.achievementStatus;
					}
				}
				else
				{
					Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("activity_time_is_not_begin"), new Vector3(0f, Screen.height / 10f * 2f, 0f), false);
					return;
				}
				ActivityConstant.CurChooseActivityId = 2;
				UIManager.PopUI();
				this.StartUIShow();
				UIManager.CreateUI(UIType.UI_DoubleDenierPanel);
			}
			else
			{
				Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("board_expired_tips"), new Vector3(0f, GameConfigs.height / 10f * 2f, 0f), false);
			}
		}
	}

	public int sortIndex(SkinItemConfig skin)
	{
		// Returns the sort group for a skin: first-pay (buy 3) is 0, piece (6) is 1, score (8) is
		// 2 and hero activity (7) is 3. Unlocked skins of any other kind get 4 and locked ones 5.
		// Ownership changes the group only for those other kinds, so an owned buy 6 skin still
		// sorts in group 1.
		int result = -1;
		switch (skin.buy)
		{
		case 3:
			result = 0;
			break;
		default:
			if (Singleton<UserDataManager>.Instance.getIsUnlockSkinId(skin.id))
			{
				result = 4;
			}
			else
			{
				result = 5;
			}
			break;
		case 6:
			result = 1;
			break;
		case 7:
			result = 3;
			break;
		case 8:
			result = 2;
			break;
		}
		return result;
	}

	public void SetSpriteSizeByType(int spriteType, UISprite sprite)
	{
		// Sizes the sprite from the entry for spriteType, with element 2 as the width and element
		// 3 as the height; the initial new int[4] is replaced by the returned array.
		int[] size = new int[4];
		size = Singleton<HeroSkinManager>.Instance.GetSpriteWDByHero(spriteType);
		sprite.width = size[2];
		sprite.height = size[3];
	}
}
