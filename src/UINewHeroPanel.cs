/*
 * Fills a panel about two heroes with localized text when it starts: hero names, a title, a
 * buy-button caption, and a skill title and description for each hero. The skill text keys come
 * from content ids looked up in the skill table loaded from "CSV/skill". Any label left unassigned
 * is skipped. The close handler and the shop handler both set the shown flag and pop the panel
 * first. Closing may then open notices on the start screen, and the shop handler opens hero
 * selection. The two tip handlers toggle each skill description.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;

public class UINewHeroPanel : MonoBehaviour
{
    public UILabel m_labelHeroName1;
    public UILabel m_labelHeroName2;
    public UILabel m_labelTitle;
    public UILabel m_labelGoToBuy;
    public UILabel m_labelSkillContent1;
    public UILabel m_labelSkillContent2;
    public UILabel m_labelSkillTitle1;
    public UILabel m_labelSkillTitle2;

    /// <summary>
    /// Keys into the skill dictionary. The ContentID of each entry chooses the localization keys
    /// for that hero's skill title and description.
    /// </summary>
    private int m_nHero_1_SkillId = 184;
    private int m_nHero_2_SkillId = 186;

    /// <summary>
    /// Appended to "skin_name_" to build the name keys, for example 147 gives "skin_name_147".
    /// </summary>
    private int m_nHeroId_1 = 147;
    private int m_nHeroId_2 = 146;

    // Use this for initialization
    void Start()
    {
        if (m_labelHeroName1 != null)
        {
            m_labelHeroName1.text = LanguageManager.Instance.getLanguageByTID("skin_name_" + m_nHeroId_1);
        }
        if (m_labelHeroName2 != null)
        {
            m_labelHeroName2.text = LanguageManager.Instance.getLanguageByTID("skin_name_" + m_nHeroId_2);
        }

        if (m_labelTitle != null)
        {
            string strTitle = LanguageManager.Instance.getLanguageByTID("board_title_1");
            if (Debugger.ifLog)
            {
                Debugger.Log("zhongqiu : new hero title is " + strTitle);
            }
            m_labelTitle.text = strTitle;
        }

        if (m_labelGoToBuy != null)
        {
            string strBuy = LanguageManager.Instance.getLanguageByTID("not_enough_button_buy");
            if (Debugger.ifLog)
            {
                Debugger.Log("zhongqiu : buy btn text is " + strBuy);
            }
            m_labelGoToBuy.text = strBuy;
        }



        /// 
        /// 设置文本
        /// 

        int nSkillContentId_1 = 0;
        int nSkillContentId_2 = 0;

        Dictionary<int, SkillData> dict = LoadSkill.getSkillDictionary("CSV/skill");
        // ContainsKey guards the indexer, which would throw KeyNotFoundException for an absent id.
        if (dict.ContainsKey(m_nHero_1_SkillId))
        {
            nSkillContentId_1 = dict[m_nHero_1_SkillId].ContentID;
        }
        if (dict.ContainsKey(m_nHero_2_SkillId))
        {
            nSkillContentId_2 = dict[m_nHero_2_SkillId].ContentID;
        }

        /// 赵 信
        if (m_labelSkillContent1 != null)
        {
            string strContent = LanguageManager.Instance.getLanguageByTID("skill_content_des_" + nSkillContentId_1);
            m_labelSkillContent1.text = strContent;
        }
        if (m_labelSkillTitle1 != null)
        {
            string strTitle = LanguageManager.Instance.getLanguageByTID("skill_content_title_" + nSkillContentId_1);
            m_labelSkillTitle1.text = strTitle;
        }


        /// 典
        if (m_labelSkillContent2 != null)
        {
            string strContent = LanguageManager.Instance.getLanguageByTID("skill_content_des_" + nSkillContentId_2);
            m_labelSkillContent2.text = strContent;
        }
        if (m_labelSkillTitle2 != null)
        {
            string strTitle = LanguageManager.Instance.getLanguageByTID("skill_content_title_" + nSkillContentId_2);
            m_labelSkillTitle2.text = strTitle;
        }
    }

    public void onClickCloseBtn()
    {
        // The shown flag is set before popping, on both exit paths, so either way of leaving
        // records that the panel was seen.
        NativeDataManager.Instance.setTwoNewHeros145PanelShow();
        UIManager.PopUI();

        // The start UI's notice view is opened only when NetForNotice reports isStart. Otherwise
        // closing just returns to the previous UI.
        LoginPanelManager loginPanel = UIManager.GetUI(UIType.UI_Start).transform.GetComponent<LoginPanelManager>();
        if (loginPanel != null)
        {
            if (NetForNotice.Instance.isStart)
            {
                loginPanel.OnNoticeButton(null);
            }
        }
    }

    public void onGoToHeroShop()
    {
        NativeDataManager.Instance.setTwoNewHeros145PanelShow();
        UIManager.PopUI();
        InfocUtils.ReportAnnouncementPanel(0, 2);
        UIManager.CreateUI(UIType.UI_ChooseHeroPanel);
    }

    public void onClickTips1()
    {
        if (m_labelSkillContent1 != null)
        {
            // Flips activeSelf, so repeated clicks alternate between showing and hiding the
            // description.
            m_labelSkillContent1.gameObject.SetActive(!m_labelSkillContent1.gameObject.activeSelf);
        }
    }
    public void onClickTips2()
    {
        if (m_labelSkillContent2 != null)
        {
            m_labelSkillContent2.gameObject.SetActive(!m_labelSkillContent2.gameObject.activeSelf);
        }
    }
}
