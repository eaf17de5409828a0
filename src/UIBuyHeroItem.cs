/*
 * Drives one hero card in the hero shop. It finds its own child widgets by path and fills the
 * name, price, icon, hp and three skill slots with tooltips from a DiamondItemData. A click starts
 * a store purchase. The parent binds data through SetHeroData, which runs RefreshUI, and later
 * calls SetPrice and OnPurchaseSuccess with store results. RefreshUI is also subscribed to the
 * buy-success event from Awake until OnDestroy, so it redraws whenever that event fires; once the
 * skin is unlocked, the buy button is hidden and the completed marker shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBuyHeroItem : MonoBehaviour {

    public UILabel Txt_Name;

    /// <summary>
    /// Set only through SetHeroData; picId is parsed as an int skin id, and id is used as the store
    /// product id.
    /// </summary>
    public DiamondItemData heroData { get; private set; }

    public UILabel Txt_Buy;
    public UIButton Btn_Buy;
    public GameObject Btn_Completed;

    public GameObject m_RewardHeroObj;
    public UISprite m_HeroIconSp;    
    public UILabel m_HeroHpLbl;
    
    /// <summary>
    /// Filled in InitUiCopment with skillicon1 to skillicon3, so slot index 0 pairs with skillicon1
    /// and tooltip line info1.
    /// </summary>
    public List<UISprite> m_SkillIcons = new List<UISprite>();
    
    /// <summary>
    /// Tooltip root, visible only while the hero area is held down.
    /// </summary>
    private GameObject m_TipsObj;

    void Awake()
    {
        // Widgets are looked up in Awake, which runs during the panel's AddComponent on an active
        // object, so they exist before the panel calls SetHeroData.
        InitUiCopment();
        // The event's object argument is ignored; RefreshUI always redraws from heroData.
        EventDispatcher.instance.AddEventListener(EventNameList.eEventBuyHeroActivities_BuySuccsee, RefreshUI);
    }

    void Update()
    {
	}

    private void InitUiCopment()
    {
        Txt_Name = transform.FindChild("name").GetComponent<UILabel>();
        Txt_Buy = transform.FindChild("button_ok/label").GetComponent<UILabel>();
        Btn_Completed = transform.FindChild("button_complete").gameObject;
        m_RewardHeroObj = transform.FindChild("hero").gameObject;
        m_HeroIconSp = transform.FindChild("hero/herosprite").GetComponent<UISprite>();
        m_HeroHpLbl = transform.FindChild("hero/hps").GetComponent<UILabel>();
        m_TipsObj = transform.FindChild("tips").gameObject;
        m_TipsObj.SetActive(false);
        for (int i = 1; i <= 3;i++ )
        {
            UISprite skillIcon = transform.FindChild("hero/skills/skillicon" + i).GetComponent<UISprite>();
            m_SkillIcons.Add(skillIcon);
        }

        Btn_Buy = transform.FindChild("button_ok").GetComponent<UIButton>();
        // Uses += so it adds to, rather than replaces, any click handler already on the button.
        UIEventListener.Get(Btn_Buy.gameObject).onClick += OnButtonClick;

        // onPress is called with true on press and false on release, so the tips show only while
        // the finger is down.
        UIEventListener.Get(m_RewardHeroObj).onPress = delegate(GameObject go, bool state)
        {
            m_TipsObj.SetActive(state);
        };
    }

    /// <summary>
    /// Redraws everything from heroData; the optional parameter lets the same method serve as the
    /// event callback.
    /// </summary>
    private void RefreshUI(object obj = null)
    {
        Txt_Buy.text = heroData.price;
        SkinItemConfig skinConfig = Singleton<ConditionManager>.Instance.getSkinItemConfig(int.Parse(heroData.picId));
        Txt_Name.text = Singleton<LanguageManager>.Instance.getLanguageByTID(string.Format("skin_name_{0}", skinConfig.id));


        m_HeroIconSp.spriteName = string.Format("char_{0}", skinConfig.skinId);
        m_HeroHpLbl.text = skinConfig.hp.ToString();
        // Skill slots are touched only when the skill table loads; otherwise they keep their
        // previous state.
        if (LoadSkill.getSkillDictionary("CSV/skill") != null)
        {
            // An id list like "5;8;" splits into "5", "8" and an empty piece; the empty piece is
            // skipped without using a slot.
            string[] skillIds = skinConfig.skillIds.Split(';');
            int index = 0;
            foreach (string id in skillIds)
            {
                if (id == string.Empty)
                {
                    continue;
                }
                if (LoadSkill.getSkillDictionary("CSV/skill").ContainsKey(int.Parse(id)))
                {
                    var data = LoadSkill.getSkillDictionary("CSV/skill")[int.Parse(id)];
                    m_SkillIcons[index].gameObject.SetActive(true);
                    m_SkillIcons[index].GetComponent<UIButton>().normalSprite = data.icon;
                    m_SkillIcons[index].spriteName = data.icon;

                    var tipObj = m_TipsObj.transform.FindChild("info" + (index + 1));
                    if (tipObj != null)
                    {
                        NGUITools.SetActive(tipObj.gameObject, true);
                        tipObj.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("skill_content_des_" + data.ContentID);
                        tipObj.FindChild("name").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("skill_content_title_" + data.ContentID);
                    }
                }
                // The slot index advances for every non-empty id, whether or not the table has it,
                // so slot i always matches the i-th id.
                index++;
            }

            // Hides icons and tooltip lines past the last id; with two ids, skillicon3 and info3
            // are hidden.
            for (int i = index; i < 3; i++)
            {
                NGUITools.SetActive(m_TipsObj.transform.FindChild("info" + (i + 1)).gameObject, false);
                m_SkillIcons[i].gameObject.SetActive(false);
            }
        }
        // Only switches into the completed state; nothing here shows the buy button again.
        if (Singleton<UserDataManager>.Instance.getIsUnlockSkinId(int.Parse(heroData.picId)))
        {
            Btn_Buy.gameObject.SetActive(false);
            Btn_Completed.gameObject.SetActive(true);
        }
    }

    public void SetHeroData(DiamondItemData data)
    {
        this.heroData = data;
        RefreshUI();
    }

    /// <summary>
    /// Overwrites the price text that RefreshUI took from heroData.price, for example with a store
    /// price from the panel.
    /// </summary>
    public void SetPrice(string price)
    {
        Txt_Buy.text = price;
    }

    /// <summary>
    /// Checks the network first, then shows loading; on TapTap, WeChat must be installed before the
    /// analytics event and the purchase for heroData.id are sent.
    /// </summary>
    private void OnButtonClick(GameObject btn)
    {
        Singleton<AudioManager>.Instance.playButton();
        if (!DeviceHelper.isNetworkReady())
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0f, GameConfigs.height / 10f * 2f, 0f));
            return;
        }
        UIManager.showLoading(true);
        if (UmengUtils.m_channel == ChannelType.TapTap)
        {
            if (!Singleton<AndroidNativeUtils>.Instance.isWechatInstalled())
            {
                Singleton<TipsManager>.Instance.showTipOnce("需要安装微信才可以进行支付哦！", new Vector3(0f, GameConfigs.height / 10f * 2f, 0f));
                return;
            }
        }
        UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_DIAMONDS_BUY_ICON, heroData.id);
        DeviceHelper.CMPBuyProduct(heroData.id);
    }

    /// <summary>
    /// Called by the panel when the store reports this product bought; it hides loading, marks the
    /// skin unlocked locally, reports it, and swaps the buttons as RefreshUI does for unlocked
    /// skins.
    /// </summary>
    public void OnPurchaseSuccess(string productId)
    {
        UIManager.showLoading(false);
        Singleton<UserDataManager>.Instance.setUnlockSkinId(int.Parse(heroData.picId), true);
        InfocUtils.ReportHaveHeroNew(int.Parse(heroData.picId), 3);
        Btn_Buy.gameObject.SetActive(false);
        Btn_Completed.gameObject.SetActive(true);
    }

    void OnDestroy()
    {
        // Removes the same delegate added in Awake, so the dispatcher no longer calls into a
        // destroyed card.
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventBuyHeroActivities_BuySuccsee, RefreshUI);
    }
}
