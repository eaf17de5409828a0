using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;
using System.Text.RegularExpressions;
/// <summary>
/// 皮肤管理器
/// </summary>

public class HeroSkinManager : Singleton<HeroSkinManager>
{
	//数据结构为  每个英雄有个索引系统 该英雄是否开启 和 该英雄所有的皮肤
	//皮肤系统为  每个皮肤的唯一索引 和 状态锁定 以及 时间限定 的状态

	public const int NORMAL_SPRITE_TYPE = 1;	//一般多张地图
	public const int BIG_SPRITE_TYPE = 2;	//大地图
	public const int CHOOSE_HERO_WIDTH_NORMAL = 269; 
	public const int CHOOSE_HERO_HEIGHT_NORMAL = 386; 
	public const int CHOOSE_SKIN_WIDTH_NORMAL = 150; 
	public const int CHOOSE_SKIN_HEIGHT_NORMAL = 215; 

	public const int CHOOSE_HERO_WIDTH_BIG = 350; 
	public const int CHOOSE_HERO_HEIGHT_BIG = 350; 
	public const int CHOOSE_SKIN_WIDTH_BIG = 210; 
	public const int CHOOSE_SKIN_HEIGHT_BIG = 210; 
	//-------皮肤状态-------
	/// <summary>
	/// 上锁
	/// </summary>
	public const int HERO_SKIN_STA_LOCK = -2;
	/// <summary>
	/// 解锁
	/// </summary>
	public const int HERO_SKIN_STA_UNLOCK = -1;
	/// <summary>
	/// 登陆
	/// </summary>
	public const int HERO_SKIN_STA_LOGIN = 0;
	/// <summary>
	/// 首充
	/// </summary>
	public const int HERO_SKIN_STA_FIRST_PAY = 3;
	/// <summary>
	/// 限时
	/// </summary>
	public const int HERO_SKIN_STA_LIMIT = 4;
	/// <summary>
	/// 金币
	/// </summary>
	public const int HERO_SKIN_STA_COIN = 1;
	/// <summary>
	/// 钻石
	/// </summary>
	public const int HERO_SKIN_STA_DIAMOND = 2;
	/// <summary>
	/// 碎片
	/// </summary>
	public const int HERO_SKIN_STA_PIECE = 6;
	/// <summary>
	/// 2倍
	/// </summary>
	public const int HERO_SKIN_STA_DOUBLE_DENIER = 7;
	/// <summary>
	/// 2倍分数
	/// </summary>
	public const int HERO_SKIN_STA_DOUBLE_SCORE = 8;

	/// <summary>
	/// Separator between the skin ids in the second column of the skin table.
	/// </summary>
	public const string split = ":";
	private int _curSelectHero;
	private int _curSelectSkin;
	public Color specialBgColor = new Color(0.956f, 0.7f, 0.58f);
	public Color specialSurfaceColor = new Color(1f, 0.972f, 0.792f);
	public Color specialNameBgColor = new Color(0.988f, 0.73f, 0.494f);
	/// <summary>
	/// 皮肤系统
	/// </summary>
	public List<HeroSkinSystem> skinSystemList = new List<HeroSkinSystem>();
	#region 属性

	/// <summary>
	/// 当前选择的 英雄
	/// </summary>
	public int CurSelectHero {
		get {
			return _curSelectHero;
		}
		set {
			_curSelectHero = value;
		}
	}

	/// <summary>
	/// 当前选择的 皮肤
	/// </summary>
	public int CurSelectSkin {
		get {
			return _curSelectSkin;
		}
		set {
			_curSelectSkin = value;
		}
	}

	#endregion

	#region 对外方法

	/// <summary>
	/// 判断 皮肤英雄是否开启
	/// </summary>
	/// <returns><c>true</c>, if skin was ised, <c>false</c> otherwise.</returns>
	/// <param name="hero_id">Hero_id.</param>
	public bool isHasHero (int hero_id)
	{
		HeroSkinSystem system = getSkinSystem (hero_id);
		if (system != null) {
			return system.isHasHero ();
		}
		return false;
	}
	/// <summary>
	/// 判断皮肤是否开启
	/// </summary>
	/// <returns><c>true</c>, if has skin was ised, <c>false</c> otherwise.</returns>
	/// <param name="hero_id">Hero_id.</param>
	/// <param name="hero_skin_id">Hero skin_id.</param>
	public bool isHasSkin (int hero_id, int hero_skin_id)
	{
		HeroSkinSystem system = getSkinSystem (hero_id);
		if (system != null) {
			return system.isHasSkin (hero_skin_id);
		}
		return false;
	}
	/// <summary>
	/// 获取皮肤数据节点
	/// </summary>
	/// <returns>The skin nexus.</returns>
	/// <param name="skin_id">Skin identifier.</param>
	public HeroSkinNexusItem getSkinNexus (int skin_id)
	{
		for (int i = 0; i < skinSystemList.Count; i++) {
			var nexus = skinSystemList [i].skinList;
			for (int j = 0; j < nexus.Count; j++) {
				if (nexus [j].skin_hero_id == skin_id) {
					return nexus [j];
				}
			}
		}
		return null;
	}
	/// <summary>
	/// 获取英雄系统
	/// </summary>
	/// <returns>The skin system.</returns>
	/// <param name="hero_id">Hero_id.</param>
	public HeroSkinSystem getSkinSystem (int hero_id)
	{
		for (int i = 0; i < skinSystemList.Count; i++) {
			if (skinSystemList [i].hero_id == hero_id) {
				return skinSystemList [i];
			}
		}
		return null;
	}
	/// <summary>
	/// 初始化数据
	/// </summary>
	public void initData ()
	{
		initSkinItemSystem ();
	}
	//---------------测试代码----------
	/// <summary>
	/// 初始化皮肤英雄系统 某些地方会用到  该英雄 是否 关闭---------
	/// </summary>
	public void initSkinHeroSystem(){
		UnityEngine.Debug.LogError ("注意 本逻辑 为测试逻辑  因为有些英雄已经不能当英雄 要当皮肤了");
		List<SkinItemConfig> skinConfigList = LoadSkill.getSkinConfigList ();
		for (int i = 0; i < skinConfigList.Count; i++) {
			HeroSkinSystem system = new HeroSkinSystem (skinConfigList[i].id);
			skinSystemList.Add (system);
		}

	}
	/// <summary>
	/// 初始化皮肤子系统
	/// </summary>
	public void initSkinItemSystem ()
	{
		// Runs only once; later calls keep the existing list until it is emptied.
		if (skinSystemList.Count != 0) {
			return;
		}
		HeroSkinNexusItem skinItem = null;
		HeroSkinSystem system;

		TextAsset sk=(TextAsset)Resources.Load("CSV/hero_skin_config");
		string sss=sk.text;
		string[] mylines = sss.Split('\n');
		string[] mysplit;
		int hero_id;
		// Row 0 is the header, and the last split element is skipped because the file ends with a
		// newline.
		for (int i = 1; i < mylines.Length-1; i++) {
			if (mylines [i] == string.Empty) {
				continue;
			}
			mysplit=mylines[i].Split('\t');
			// Column 0 is the hero id and column 1 holds skin ids separated by ':', for example
			// "3:12:15" gives three skins.
			hero_id = int.Parse(mysplit [0]);
			system = getSkinSystem (hero_id);
			if (system == null) {
				system = new HeroSkinSystem (hero_id);
				skinSystemList.Add (system);
			}
			// Once a hero already has skins, that row is skipped.
			if (system.skinList.Count != 0) {
				continue;
			}
			string str = mysplit [1];
			skinItem = null;
			//判断英雄是否 开启
			foreach (string keyvalue in Regex.Split(str,split)) {
				int skin_id;
				// Tokens that are not numbers are skipped.
				if (int.TryParse (keyvalue, out skin_id)) {
					skinItem = new HeroSkinNexusItem ();
					skinItem.hero_id = hero_id;
					skinItem.skin_hero_id = skin_id;
					system.addNexusItem (skinItem);
				} else {
				}	
			}
			// If no token in the row parsed, skinItem is null here.
			if (skinItem != null) {
				skinItem.hero_id = hero_id; //在皮肤表里 为当前英雄 是否开启为 该皮肤状态
			}
		}
	}

	public void clearData ()
	{
		for (int i = 0; i < skinSystemList.Count; i++) {
			skinSystemList [i].clearData ();
		}
	}

	public string getMessage ()
	{
		StringBuffer buffer = new StringBuffer ();
		buffer.append ("共" + skinSystemList.Count + "个英雄");
		for (int i = 0; i < skinSystemList.Count; i++) {
			buffer.append ("第" + i + "个英雄信息" + skinSystemList [i].getMessage ());
		}
		return buffer.getMessage ();
	}
	/// <summary>
	/// 获取当前英雄 商店固有数据的状态  最后把英雄固有状态传到 getHeroSta 里   钻石 金币 已解锁 已拥有 是默认状态 走表   会释放 隐形提示状态 比如  限时 获赠
	/// </summary>
	/// <returns>The hero sta.</returns>
	/// <param name="hero_id">Hero_id.</param>
	public static int GetHeroSta (int hero_id)
	{
		//优先判断缓存 比如是否是解锁
		if (Singleton<NativeDataManager>.Instance.getSkinUnlock ("skinIdlock"+hero_id, false)) {
			return HERO_SKIN_STA_UNLOCK;
		}
		SkinItemConfig config = LoadSkill.getSkinItemConfigOfKey (hero_id);
		//判断 限时
		if (config != null && Singleton<UserDataManager>.Instance.ActivityNewPlayerCardIsOpen()&& !Singleton<NativeDataManager>.Instance.getSkinUnlock ("skinIdlock"+hero_id, false)&&Singleton<UserDataManager>.Instance.GetNewCardIsOpen () && config.buy == 1) {
			//限时
			Debug.LogError("英雄 " + hero_id + "限时");
			return HERO_SKIN_STA_LIMIT;
		}		
		return HERO_SKIN_STA_LOCK; //当没有时候  开启 是状态归 服务器 控制
	}
	/// <summary>
	/// 获取原属性状态
	/// </summary>
	/// <returns>The hero origin.</returns>
	/// <param name="hero_id">Hero_id.</param>
	public static int GetHeroOrigin(int hero_id){
		SkinItemConfig config = LoadSkill.getSkinItemConfigOfKey (hero_id);
		if (config != null) {
			//判断 限时
			if (Singleton<UserDataManager>.Instance.ActivityNewPlayerCardIsOpen()&& !Singleton<NativeDataManager>.Instance.getSkinUnlock ("skinIdlock"+hero_id, false)&&Singleton<UserDataManager>.Instance.GetNewCardIsOpen () && config.buy == 1) {
				//限时
				return HERO_SKIN_STA_LIMIT;
			}
			if (config.buy == 3) {
				//限次购买
				return 3;
			}
			if (config.buy == 0) {
				//登陆
				return HERO_SKIN_STA_LOGIN;
			}
			if (config.buy == 1) {
				//金币
				return HERO_SKIN_STA_COIN;
			}
			if (config.buy == 2) {
				//钻石
				return HERO_SKIN_STA_DIAMOND;
			}
			if (config.buy == 6) {
				//碎片
				return HERO_SKIN_STA_PIECE;
			}
			if (config.buy == 7) {
				//2倍积分
				return HERO_SKIN_STA_DOUBLE_DENIER;
			}
			if (config.buy == 8) {
				//2倍分数
				return HERO_SKIN_STA_DOUBLE_SCORE;
			}
		}

		return 1000; //本地数据有误
	}
	/// <summary>
	/// 选择皮肤-----选择不等 于解锁  关闭 只是 相当于 使用选择这个 皮肤  里面是英雄皮肤表现的 ID
	/// </summary>
	/// <returns><c>true</c>, if selected hero was set, <c>false</c> otherwise.</returns>
	/// <param name="hero_id">Hero_id.</param>
	/// <param name="skin_id">Skin_id.</param>
	public bool setSelectHeroSkin (int hero_id, int skin_id)
	{
		// Selection only succeeds for a skin listed under this hero that is not locked.
		if (isHasSkin (hero_id, skin_id)) {
			SkinItemConfig temp = getSkinItemConfig (skin_id); 
			Singleton<UserDataManager>.Instance.setSkinId (temp.id);
			// skinId is a string in the config; int.Parse throws if it is not numeric.
			Singleton<UserDataManager>.Instance.SetSkinResID (int.Parse(temp.skinId));
			return true;
		}
		return false;
	}
	/// <summary>
	/// 获取对应 英雄 配置表
	/// </summary>
	/// <returns>The skin item config.</returns>
	/// <param name="hero_skin_id">Hero_skin_id.</param>
	public SkinItemConfig getSkinItemConfig (int hero_skin_id)
	{
		return LoadSkill.getSkinItemConfigOfKey (hero_skin_id);
	}

	public int HeroHasNum(){
		int hasNum = 0;
		foreach (var item in skinSystemList) {
			if (isHasHero(item.hero_id)) {
				hasNum++;
			}
		}
		return hasNum;
	}

	public int HeroNoNum(){
		// Every count calls GetHeroSta per hero, so both totals read the cache again instead of
		// using stored flags.
		return skinSystemList.Count - HeroHasNum();
	}
	/// <summary>
	/// 有新皮肤 挂红点
	/// </summary>
	/// <param name="skin_id">Skin_id.</param>
	public void SetHeroSkinNew (int skin_id)
	{
		// Marks both the hero and the skin as new so red dots can show at both levels; the refresh
		// event fires even when the hero cannot be found.
		HeroSkinNexusItem item = getSkinNexus (skin_id);
		if (item != null) {
			HeroSkinSystem heroSystem = getSkinSystem (item.hero_id);
			if (heroSystem != null) {
				heroSystem._new = true;
				item._new = true;
			}
			EventDispatcher.instance.InvokeEvent (EventNameList.eEventRefreshSkinShopRedDot, null);
		} else {
			Debugger.LogError ("hero_skin_config 表有可能 出错，请查看具体表的填写~~~~~~~");
		}
	}

	/// <summary>
	/// Returns hero width, hero height, skin width and skin height in that order; an unknown type
	/// returns all zeros.
	/// </summary>
	public int[] GetSpriteWDByHero(int spriteType)
	{
		int[] spriteWH = new int[4];
		switch (spriteType)
		{
			case NORMAL_SPRITE_TYPE:
				spriteWH[0] = CHOOSE_HERO_WIDTH_NORMAL;
				spriteWH[1] = CHOOSE_HERO_HEIGHT_NORMAL;
				spriteWH[2] = CHOOSE_SKIN_WIDTH_NORMAL;
				spriteWH[3] = CHOOSE_SKIN_HEIGHT_NORMAL;
				break;
			case BIG_SPRITE_TYPE:
				spriteWH[0] = CHOOSE_HERO_WIDTH_BIG;
				spriteWH[1] = CHOOSE_HERO_HEIGHT_BIG;
				spriteWH[2] = CHOOSE_SKIN_WIDTH_BIG;
				spriteWH[3] = CHOOSE_SKIN_HEIGHT_BIG;
				break;
			default:
				break;
		}
		return spriteWH;
	}
	#endregion

}
/// <summary>
/// 皮肤数据节点
/// </summary>
public class HeroSkinNexusItem
{
	public int hero_id;
	public int skin_hero_id;
	public bool has;
	public bool _new;
	public int piece_id;

	public HeroSkinNexusItem() {

	}
	public HeroSkinNexusItem (int _hero_id, int _skin_id)
	{
		hero_id = _hero_id;
		skin_hero_id = _skin_id;
	}

	public void clearData ()
	{
		has = false;
	}

	public int getKey ()
	{
		return skin_hero_id;
	}

	public string getMessage ()
	{
		return string.Empty;
	}

	/// <summary>
	/// Ownership means any state other than locked, including time-limited.
	/// </summary>
	public bool isHasSkin ()
	{
		return getCurHeroSta() != HeroSkinManager.HERO_SKIN_STA_LOCK;
	}

	public int getCurHeroSta ()
	{
		return HeroSkinManager.GetHeroSta (skin_hero_id);
	}

}
/// <summary>
/// 皮肤系统
/// </summary>
public class HeroSkinSystem
{
	public int hero_id;
	public bool has;
	public bool _new;

	public List<HeroSkinNexusItem> skinList = new List<HeroSkinNexusItem> ();

	public HeroSkinSystem (int _hero_id)
	{
		hero_id = _hero_id;
	}

	public void clearData ()
	{
		has = false;
	}

	public int getKey ()
	{
		return hero_id;
	}

	public void addNexusItem (HeroSkinNexusItem item)
	{
		skinList.Add (item);
	}

	public string getMessage ()
	{
		StringBuffer buffer = new StringBuffer ();
		buffer.append ("英雄 " + hero_id 
		               + "共" + skinList.Count + "个皮肤"
		               + "该 英雄 是否拥有" + isHasHero ());
		for (int i = 0; i < skinList.Count; i++) {
			buffer.append ("第" + i + "个皮肤是"
			               + skinList [i].skin_hero_id 
			               + "是否拥有" + skinList [i].isHasSkin ());
		}

		return buffer.getMessage ();
	}
	/// <summary>
	/// 当前英雄 是 是否拥有
	/// </summary>
	/// <returns><c>true</c>, if skin was hased, <c>false</c> otherwise.</returns>
	public bool isHasHero ()
	{
		return getCurSkinSta()!= HeroSkinManager.HERO_SKIN_STA_LOCK; 
	}

	public int getCurSkinSta ()
	{
		return HeroSkinManager.GetHeroSta (hero_id);
	}

	public bool isHasSkin (int skin_id)
	{
		var item = getSkinItem (skin_id);
		if (item != null) {
			return item.isHasSkin ();
		}
		return false;
	}

	public HeroSkinNexusItem getSkinItem (int skin_id)
	{
		for (int i = 0; i < skinList.Count; i++) {
			if (skinList [i].skin_hero_id == skin_id) {
				return skinList [i];
			}
		}
		return null;
	}

}

public class TestHeroSkin : MonoBehaviour
{
	public bool initSkin;
	public bool hasSkin;
	public bool hasHero;
	public bool setSkin;
	public bool buySkin;
	public bool closeSkin;
	public int heroID = 1;
	public int skinID = 1;

	// Use this for initialization
	void Start ()
	{
	}

	public void GetHeroLogi(){
		int[] logiIdArray = new int[8];
		logiIdArray [0] = 201;	
		logiIdArray [1] = 202;	
		logiIdArray [2] = 200;	
		logiIdArray [3] = 138;	
		logiIdArray [4] = 141;	
		logiIdArray [5] = 7;	
		logiIdArray [6] = 10;	
		logiIdArray [7] = 4;	

		foreach (var item in logiIdArray) {
			Singleton<UserDataManager>.Instance.setUnlockSkinId (item, true);
			HeroSkinSystem system = Singleton<HeroSkinManager>.Instance.getSkinSystem (item);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (initSkin) {
			initSkin = false;
			Singleton<HeroSkinManager>.Instance.initData ();
			Debug.LogError (Singleton<HeroSkinManager>.Instance.getMessage ());
		}

		if (hasHero) {
			hasHero = false;
			Singleton<HeroSkinManager>.Instance.isHasHero (heroID);
		}

		if (hasSkin) {
			hasSkin = false;
			Singleton<HeroSkinManager>.Instance.isHasSkin (heroID, skinID);
		}

		if (setSkin) {
			setSkin = false;
			Singleton<HeroSkinManager>.Instance.setSelectHeroSkin (heroID, skinID);
		}

		if (buySkin) {
			buySkin = false;
			Singleton<UserDataManager>.Instance.setUnlockSkinId (skinID, true);
			HeroSkinSystem system = Singleton<HeroSkinManager>.Instance.getSkinSystem (skinID);
		}

		if (closeSkin) {
			closeSkin = false;
			Singleton<UserDataManager>.Instance.setUnlockSkinId (skinID, false);
		}
	}
}
