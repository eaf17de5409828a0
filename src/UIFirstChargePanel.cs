/*
 * Runs the first-charge offer panel in two modes chosen by m_emFirstChargePanelType. Charge mode
 * shows the pay prompt. ChargeSuc mode shows a confirm prompt and the reward hero whose skin id is
 * stored in TempNetData. initHeroUI looks up the skin config for m_nSkinId and fills hp, name and
 * skill icons. setDataToPanel sets that id from reward data, saves it to TempNetData and redraws.
 * Charging buys the fixed product diamonds_60, and returning pops this panel and, if it was opened
 * from another UI, recreates that UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFirstChargePanel : MonoBehaviour 
{
    public enum FirstChargePanelType
    {
        FirstChargePanel_Charge = 1,
        FirstChargePanel_ChargeSuc = 2,
    } ;

    public UILabel m_labelTitle;
    public UISprite m_sprHero;
    public UILabel m_labelDiamondNum;
    public UIButton m_btnCharge;
    public UIButton m_btnReturn;
    public UILabel m_labelBtnText;
    public UILabel m_labelHeroName;
    public UILabel m_labelHp;
    public UILabel m_labelSkillTips;
    public UILabel m_labelSkillName;
	public UILabel lastPriceLb;

    /// <summary>
    /// Filled by initHeroUI in reverse order of the skin's skill id list.
    /// </summary>
    public List<UIFirstChargePanelSkillIcon> m_skillIconList;

    /// <summary>
    /// Must be set before Start, because initUI reads it once to pick texts and decide whether to
    /// load the reward hero.
    /// </summary>
    public FirstChargePanelType m_emFirstChargePanelType = FirstChargePanelType.FirstChargePanel_Charge;  

    /// <summary>
    /// UI to reopen on return; the default UI_FirstCharge means nothing is reopened.
    /// </summary>
    public UIType m_emFromUI = UIType.UI_FirstCharge;

	/// <summary>
	/// Read by initHeroUI; replaced from TempNetData in ChargeSuc mode or by setDataToPanel.
	/// </summary>
	private int m_nSkinId = 137;

    // Use this for initialization
    void Start () 
    {
        initUI();
		lastPriceLb=transform.Find("bg/gem/Label").GetComponent<UILabel>();
		lastPriceLb.text=Singleton<LanguageManager>.Instance.getLanguageByTID("last_price");
    }

    private void initUI()
    {
        if (m_labelTitle != null)
        {        
            // Charge mode uses the firstpay texts; any other mode uses the confirm texts.
            string titleTxt = m_emFirstChargePanelType == FirstChargePanelType.FirstChargePanel_Charge ? "firstpay_title" : "tips_newherorequired";
			m_labelTitle.text = Singleton<LanguageManager>.Instance.getLanguageByTID(titleTxt);
        }
        if(m_labelBtnText != null)
        {
            string txt = m_emFirstChargePanelType == FirstChargePanelType.FirstChargePanel_Charge ? "firstpay_pay" : "botton_makesure";
            m_labelBtnText.text = Singleton<LanguageManager>.Instance.getLanguageByTID(txt);
        }
        // The skill tip label starts hidden, and onClickSkillBtn toggles it.
        if(m_labelSkillTips != null)
        {
            m_labelSkillTips.gameObject.SetActive(false);
        }
        if (m_emFirstChargePanelType == FirstChargePanelType.FirstChargePanel_ChargeSuc)
        {
			// Reads the skin id saved earlier by setDataToPanel.
			m_nSkinId=Singleton<TempNetData>.Instance.m_nFirstChargeRewardSkinId;
            m_labelDiamondNum.text = "240";

            //奖励英雄的技能
            initHeroUI();
        }
    }

    public void initHeroUI()
    {
        // Linear search by id; if no config matches m_nSkinId, nothing is filled.
        List<SkinItemConfig> list = Singleton<ConditionManager>.Instance.getSkinConfigItem();
        SkinItemConfig skillConfig = null;
        foreach (var skinItem in list)
        {
            if(skinItem.id == m_nSkinId)
            {
                skillConfig = skinItem;
                break;
            }
        }

        if (skillConfig != null)
        {
            //设置英雄的生命值
            if (m_labelHp != null)
            {
                m_labelHp.text = skillConfig.hp.ToString();
            }
            
            if (m_labelHeroName != null)
            {
                m_labelHeroName.text = Singleton<LanguageManager>.Instance.getLanguageByTID(string.Format("skin_name_{0}",skillConfig.id));
            }

            string[] skillIds = skillConfig.skillIds.Split(';');
            Dictionary<int, SkillData> dictionary = LoadSkill.getSkillDictionary("CSV/skill");
            //倒序显示
            int index = 0;
            // Walks the ids from last to first: with "3;7;9", slot 0 gets 9, slot 1 gets 7 and
            // slot 2 gets 3.
            for (int i = skillIds.Length - 1; i >= 0; i--)
            {
                string id = skillIds[i];
                // Empty pieces from a trailing ';' are skipped without using a slot.
                if (id == string.Empty)
                {
                    continue;
                }

                int skillId = int.Parse(id);
                if(dictionary.ContainsKey(skillId))
                {
                    var data = dictionary[skillId];

                    if (data != null && index < m_skillIconList.Count)
                    {
                        UIFirstChargePanelSkillIcon skillIcon = m_skillIconList[index];
                        skillIcon.SkillID = skillId;

                        string skillInfo = Singleton<LanguageManager>.Instance.getLanguageByTID("skill_content_des_" + data.ContentID);
                        string skillName = Singleton<LanguageManager>.Instance.getLanguageByTID("skill_content_title_" + data.ContentID);
                        skillIcon.RefreshSkillIcon(data.icon, skillInfo, skillName);
                    }
                }
                // The index advances even when an id is not in the table, leaving that slot
                // unchanged; ids beyond the slot count are not shown.
                index++;
            }
        }
    }

    public void onButtonReturn()
    {
        // The source UI is copied before PopUI so it can be recreated afterwards.
        UIType formUI = m_emFromUI;
        UIManager.PopUI();
        if(m_emFromUI != UIType.UI_FirstCharge)
        {
            UIManager.CreateUI(formUI);
        }
    }

    public void onButtonCharge()
    {
        FentaRel.TKEvent(FentaRel.TKE_CLICK_6_BUY);
        // On TapTap the purchase needs WeChat installed; otherwise a tip appears and nothing is
        // bought.
        if (UmengUtils.m_channel == ChannelType.TapTap)
        {
            if (!Singleton<AndroidNativeUtils>.Instance.isWechatInstalled())
            {
                Singleton<TipsManager>.Instance.showTipOnce("需要安装微信才可以进行支付哦！", new Vector3(0f, GameConfigs.height / 10f * 2f, 0f));
                return;
            }
        }
        // The loading overlay is shown only outside the CN channel.
        if(UmengUtils.m_channel != ChannelType.CN)
        {
            UIManager.showLoading(true);
        }
        // 统计
        UmengUtils.m_builder.SendMessageByID(GAEventType.CLICK_DIAMONDS_BUY_ICON,"diamonds_60");
        DeviceHelper.CMPBuyProduct("diamonds_60");
    }

    public void onClickSkillBtn()
    {
        if(m_labelSkillTips != null)
        {
            // Flips the tip label between shown and hidden on each click.
            m_labelSkillTips.gameObject.SetActive(!m_labelSkillTips.gameObject.activeSelf);
        }
    }

    public void setDataToPanel(FirstChargeRewardRecvData data)
    {
        // The diamond label is fixed at 240; data.diamond is only stored in TempNetData.
        m_labelDiamondNum.text = "240";

        m_sprHero.spriteName = "char_" + data.skinId;

        m_nSkinId = data.skinId;


		// Saved so that a later ChargeSuc panel shows the same hero through initUI.
		Singleton<TempNetData> .Instance.m_nFirstChargeRewardSkinId=m_nSkinId;
		Singleton<TempNetData>.Instance.m_nFirstChargeRewardDiamond = data.diamond;
		//奖励英雄的技能
		initHeroUI();
    }

    /// <summary>
    /// Any value other than UI_FirstCharge, including the default UI_None, makes onButtonReturn
    /// pass it to CreateUI.
    /// </summary>
    public void setFromeUIType(UIType emType = UIType.UI_None)
    {
        m_emFromUI = emType;
    }
}
