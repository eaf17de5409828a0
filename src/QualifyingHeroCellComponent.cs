/*
 * Shows one selectable hero entry in the qualifying selection list. Refresh stores the skin
 * config, sets the portrait and background, then fills the skill icon slots from the config's
 * semicolon-separated skill ids. OnClickSkillIcon looks up the clicked skill's description, or the
 * weapon description when the clicked skill is the first id and the config has a weapon icon. It
 * shows that text in a tips node and hides it again after a fixed delay through Invoke. Refresh
 * must set HeroInfo before either skill method runs, since both read it without a null check.
 */
using System.Collections.Generic;
using UnityEngine;
using Qualifying;

public class QualifyingHeroCellComponent : MonoBehaviour
{
    [SerializeField]
    [Tooltip("选中节点")]
    private UISprite _heroIcon;

    [Tooltip("选中节点")]
    [SerializeField]
    private GameObject _selectNode;

    [SerializeField]
    [Tooltip("技能Tips节点")]
    private GameObject _skillTipsNode;

    [Tooltip("技能Tips")]
    [SerializeField]
    private UILabel _skillTips;

    [Tooltip("背景")]
    [SerializeField]
    private UISprite _bg;

    [Tooltip("UIDragScrollView")]
    [SerializeField]
    private UIDragScrollView _DragScrollViewComponent;

    [SerializeField]
    [Tooltip("技能Icon列表")]
    private List<QualifyingSkillIconComponent> _skillIconList;

    /// <summary>
    /// Seconds the skill tips stay visible after a click; each new click restarts this timer.
    /// </summary>
    private float SKILL_TIPS_SHOW_TIME = 1f;

    public SkinItemConfig HeroInfo
    {
        get;
        private set;
    }

    public void Refresh(SkinItemConfig heroInfo, Color bgColor)
    {
        // A null config leaves the cell, including HeroInfo, unchanged.
        if (heroInfo == null)
        {
            return;
        }
        HeroInfo = heroInfo;
        // Config id 203 gets a fixed sprite name and is resized to the sprite's native pixel size;
        // every other config derives its icon name from skinId.
        if (heroInfo.id == 203)
        {
            _heroIcon.spriteName = "specialAngle";
            _heroIcon.MakePixelPerfect();
        }
        else
        {
            _heroIcon.spriteName = Utils.GetHeroIconName(HeroInfo.skinId);
        }

        RefreshSkillIcon();
        _bg.color = bgColor;
    }

    public void SetIsSeleted(bool isSelected)
    {
        _selectNode.SetActive(isSelected);
    }

    public void SetScrollViewTarget(UIScrollView scrollView)
    {
        _DragScrollViewComponent.enabled = true;
        _DragScrollViewComponent.scrollView = scrollView;
    }

    public void OnClickSkillIcon(int skillID)
    {
        string[] skillIds = HeroInfo.skillIds.Split(';');
        SkillData skillData = Singleton<SkillManager>.Instance.GetSkillData(skillID);
        if (skillData == null)
        {
            return;
        }
        // The weapon text replaces only the first skill's description, matching RefreshSkillIcon,
        // which puts the weapon icon in slot 0.
        if (HeroInfo.hasWiQiIcon() && skillIds[0] == skillID.ToString())
        {
            _skillTips.text = Singleton<LanguageManager>.Instance.getLanguageByTID("weapon_content_des_" + HeroInfo.wuqi_icon);
        }
        else
        {
            _skillTips.text = Singleton<LanguageManager>.Instance.getLanguageByTID("skill_content_des_" + skillData.ContentID);
        }
        _skillTipsNode.SetActive(true);
        // Cancelling first means a second click within the window restarts the hide delay instead
        // of hiding on the first click's timer.
        CancelInvoke("SkillTipsHide");
        Invoke("SkillTipsHide", SKILL_TIPS_SHOW_TIME);
    }

    private void Start()
    {
    }

    private void RefreshSkillIcon()
    {
        if (string.IsNullOrEmpty(HeroInfo.skillIds))
        {
            return;
        }
        Dictionary<int, SkillData> skillDic = LoadSkill.getSkillDictionary("CSV/skill");
        string[] skillIds = HeroInfo.skillIds.Split(';');
        // Skill ids map to icon slots by index, e.g. "11;12;13" fills slots 0 to 2 with ids 11, 12
        // and 13; slots past the id count keep whatever state they already had.
        for (int i = 0; i < skillIds.Length; i++)
        {
            QualifyingSkillIconComponent skillIcon = _skillIconList[i];
            if (skillIcon == null)
            {
                break;
            }
            skillIcon.gameObject.SetActive(true);
            int skillId = int.Parse(skillIds[i]);
            skillIcon.SkillID = skillId;
            SkillData skillData = skillDic[skillId];
            if (skillData != null)
            {
                // Slot 0 shows the weapon icon when the config has one, but the id stored in it
                // stays the first parsed skill id, which OnClickSkillIcon compares against.
                if (i == 0 && HeroInfo.hasWiQiIcon())
                {
                    skillIcon.SetIcon(HeroInfo.wuqi_icon);
                }
                else
                {
                    skillIcon.SetIcon(skillData.icon);
                }
            }
        }
    }

    private void SkillTipsHide()
    {
        _skillTipsNode.SetActive(false);
    }
}
