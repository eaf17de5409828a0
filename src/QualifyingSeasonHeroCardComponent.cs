/*
 * Fills a hero card shown among the season rewards with portrait, localized name, hit points and
 * one skill sprite per icon slot; the reward panel populates it once right after instantiating it.
 */
using System.Collections.Generic;
using UnityEngine;

public class QualifyingSeasonHeroCardComponent : MonoBehaviour
{
    [SerializeField]
    [Tooltip("名字")]
    private UILabel _name;

    [SerializeField]
    [Tooltip("血量")]
    private UILabel _hp;

    [SerializeField]
    [Tooltip("英雄图片")]
    private UISprite _heroImage;

    [SerializeField]
    [Tooltip("技能列表")]
    private List<UISprite> _skillIconList;

    private void Start()
    {
    }

    public void Refresh(string icon, string name, List<string> skillList, int hp)
    {
        _heroImage.spriteName = icon;
        _name.text = name;
        _hp.text = hp.ToString();

        for (int i = 0; i < _skillIconList.Count; i++)
        {
            UISprite skillIcon = _skillIconList[i];
            // Slots past the supplied skills are hidden, e.g. 2 skills with 4 slots hide slots 2
            // and 3.
            if (i >= skillList.Count)
            {
                skillIcon.gameObject.SetActive(false);
                continue;
            }
            skillIcon.spriteName = skillList[i];
        }
    }
}
