/*
 * Manages one skill slot on the first-charge panel: RefreshSkillIcon fills the sprite, name and
 * description, OnClick opens the tip, and any touch event broadcast through EventDispatcher closes
 * it again.
 */
using UnityEngine;

public class UIFirstChargePanelSkillIcon : MonoBehaviour
{
    [SerializeField]
    private UISprite SkillIcon;
    [SerializeField]
    private UISprite Tips;
    [SerializeField]
    private UILabel SkillName;
    [SerializeField]
    private UILabel SkillInfo;
    [SerializeField]
    private UICamera Camera;

    /// <summary>
    /// True while the tip is open, so OnTouch hides it only then.
    /// </summary>
    private bool isShowTips = false;

    public int SkillID { get; set; }

    void Start()
    {
        // Subscribed in Start and removed in OnDestroy.
        EventDispatcher.instance.AddEventListener(EventNameList.eEventOnTouch, OnTouch);
    }

    void OnDestroy()
    {
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventOnTouch, OnTouch);
    }

    void OnTouch(object data)
    {
        if (isShowTips)
        {
            isShowTips = false;
            NGUITools.SetActive(Tips.gameObject, false);
        }
    }

    /// <summary>
    /// 设置是否显示技能图标
    /// </summary>
    /// <param name="isVisible"></param>
    public void SetVisible(bool isVisible)
    {
        if (SkillIcon == null)
        {
            return;
        }

        // Skips the write when the icon is already in the requested state.
        if (SkillIcon.enabled == isVisible)
        {
            return;
        }

        SkillIcon.enabled = isVisible;
    }

    /// <summary>
    /// 更新技能图标
    /// </summary>
    /// <param name="spriteName">图标资源</param>
    /// <param name="skillInfo">技能描述</param>
    /// <param name="skillName">技能名称</param>
    public void RefreshSkillIcon(string spriteName, string skillInfo, string skillName)
    {
        SetVisible(true);

        if (SkillIcon != null)
        {
            SkillIcon.spriteName = spriteName;
        }

        // A null text leaves the matching label unchanged.
        if (skillInfo != null)
        {
            SkillInfo.text = skillInfo;
        }

        if (skillName != null)
        {
            SkillName.text = skillName;
        }
    }

    public void OnClick()
    {
        if (Tips == null)
        {
            return;
        }

        // Activates the tip's children as well as the tip itself, so everything inside becomes
        // visible.
        NGUITools.SetActiveChildren(Tips.gameObject, true);
        NGUITools.SetActive(Tips.gameObject, true);

        isShowTips = true;
    }
}
