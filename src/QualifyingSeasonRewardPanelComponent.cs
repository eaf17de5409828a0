/*
 * Handles the season reward chest: tapping the chest sends a reward request, and the server reply
 * drives the whole reveal. On success the handler plays the chest opening, schedules the chest to
 * hide, and builds a list of reward items: gold, diamonds, then one card per granted skin. It lays
 * out up to four of them in a centred row and reveals them one by one with a coroutine, then
 * writes the new totals into UserDataManager and raises refresh events. The handler is subscribed
 * in Start and removed in OnDestroy, and isClick lets only the first successful reply run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QualifyingSeasonRewardPanelComponent : MonoBehaviour
{
    /// <summary>
    /// X offsets for each row, indexed by card count minus one. For example, 3 cards sit at -350, 0
    /// and 350. Cards past the fourth keep their own position.
    /// </summary>
    private int[][] POS_X = new int[][] { new int[] { 0 }, new int[] { -200, 200 }, new int[] { -350, 0, 350 }, new int[] { -480, -160, 160, 480 } };

    [Tooltip("翻牌间隔时间")]
    [SerializeField]
    private float _intervals;

    [SerializeField]
    [Tooltip("隐藏宝箱时间")]
    private float _hideBoxTime;

    [SerializeField]
    [Tooltip("宝箱打开粒子节点")]
    private GameObject _particleNode;

    [SerializeField]
    [Tooltip("宝箱节点")]
    private GameObject _boxNode;

    [SerializeField]
    [Tooltip("金币节点")]
    private GameObject _goldNode;

    [Tooltip("宝石节点")]
    [SerializeField]
    private GameObject _diamondNode;

    [Tooltip("金币数")]
    [SerializeField]
    private UILabel _glod;

    [Tooltip("宝石数")]
    [SerializeField]
    private UILabel _diamond;

    [Tooltip("宝箱动画组件")]
    [SerializeField]
    private Animation _boxAnimationComponent;

    [SerializeField]
    [Tooltip("普通英雄预制体")]
    private GameObject _normalHeroCardPrefab;

    [Tooltip("超级英雄预制体")]
    [SerializeField]
    private GameObject _superHeroCardPrefab;

    [Tooltip("界面关闭按钮")]
    [SerializeField]
    private GameObject _closeButtonNode;

    [SerializeField]
    private QualifyingInfoPanelComponent _qualifyingInfoPanelComponent;

    /// <summary>
    /// Set by the first successful reply; later successful replies return early so cards are not
    /// created twice.
    /// </summary>
    private bool isClick;

    private void Start()
    {
        QualifyingNetManager.Instance.SeasonRewardHandle += S2C_SeasonRewardHandle;
    }

    private void OnDestroy()
    {
        QualifyingNetManager.Instance.SeasonRewardHandle -= S2C_SeasonRewardHandle;
    }

    public void OnCliclBox()
    {
        // A request is sent on every tap while the particle node reference is set; repeated
        // replies are filtered in the handler.
        if (_particleNode != null)
        {
            QualifyingNetManager.Instance.C2S_SeasonReward();
        }
    }

    public void OnClickClose()
    {
        _qualifyingInfoPanelComponent.RemoveSelf();
    }

    private void S2C_SeasonRewardHandle(QualifyingNetConfig.SeasonRewardBase netData)
    {
        // Any non-zero code shows the close button so the player can leave; isClick stays false so
        // a later reply can still run.
        if (netData.code != 0)
        {
            _closeButtonNode.SetActive(true);
            return;
        }
        if (isClick)
        {
            return;
        }
        isClick = true;
        if (_qualifyingInfoPanelComponent != null)
        {
            // Starts the info panel's delayed next button, which its REWARD step does not do
            // itself.
            _qualifyingInfoPanelComponent.StartShowNext();
        }
        _boxAnimationComponent.Play("open");
        Invoke("HideBox", _hideBoxTime);
        _particleNode.SetActive(true);

        List<SkinItemConfig> skinConfigList = Singleton<ConditionManager>.Instance.getSkinConfigItem();
        Dictionary<int, SkillData> skillDic = LoadSkill.getSkillDictionary("CSV/skill");
        List<GameObject> showList = new List<GameObject>();
        // Keyed by the skinId string so the comma-separated skin ids from the server can be looked
        // up directly; Dictionary.Add throws if two configs share a skinId.
        Dictionary<string, SkinItemConfig> skinDic = new Dictionary<string, SkinItemConfig>();
        for (int i = 0; i < skinConfigList.Count; i++)
        {
            skinDic.Add(skinConfigList[i].skinId, skinConfigList[i]);
        }

        QualifyingNetConfig.SeasonRewardData data = netData.data;
        Singleton<UserDataManager>.Instance.QualifyingScore = data.score;
        if (data.coin > 0)
        {
            // Reward nodes start inactive and are switched on one at a time by ShowCard.
            _goldNode.SetActive(false);
            // The server sends new totals, so the shown amount is the difference from the locally
            // stored balance, e.g. coin 1500 with 1200 stored shows 300.
            _glod.text = (data.coin - Singleton<UserDataManager>.Instance.CoinNum).ToString();
            QualifyingNetManager.Instance.DebugLog("data.coin", data.coin.ToString());
            QualifyingNetManager.Instance.DebugLog("UserDataManager.Instance.CoinNum", Singleton<UserDataManager>.Instance.CoinNum.ToString());
            showList.Add(_goldNode);
        }
        if (data.diamond > 0)
        {
            _diamondNode.SetActive(false);
            _diamond.text = (data.diamond - Singleton<UserDataManager>.Instance.DiamondNum).ToString();
            QualifyingNetManager.Instance.DebugLog("data.diamond", data.diamond.ToString());
            QualifyingNetManager.Instance.DebugLog("UserDataManager.Instance.DiamondNum", Singleton<UserDataManager>.Instance.DiamondNum.ToString());
            showList.Add(_diamondNode);
        }
        if (!string.IsNullOrEmpty(data.skin))
        {
            string[] skinIds = data.skin.Split(',');
            for (int i = 0; i < skinIds.Length; i++)
            {
                SkinItemConfig skinConfig;
                if (!skinDic.TryGetValue(skinIds[i], out skinConfig))
                {
                    continue;
                }
                GameObject heroCard = null;
                // skinType 1 uses the normal card prefab and 2 the super card prefab; any other
                // type yields no card, so that skin is skipped and not unlocked here.
                if (skinConfig.skinType == 1)
                {
                    heroCard = NGUITools.AddChild(gameObject, _normalHeroCardPrefab);
                }
                else if (skinConfig.skinType == 2)
                {
                    heroCard = NGUITools.AddChild(gameObject, _superHeroCardPrefab);
                }
                if (heroCard == null)
                {
                    continue;
                }
                QualifyingSeasonHeroCardComponent heroCardComponent = heroCard.transform.GetComponent<QualifyingSeasonHeroCardComponent>();
                if (heroCardComponent == null)
                {
                    continue;
                }
                List<string> skillIconList = new List<string>();
                // Skill ids in the config are semicolon-separated integers, while the skin list
                // from the server is comma-separated.
                string[] skillIds = skinConfig.skillIds.Split(';');
                for (int j = 0; j < skillIds.Length; j++)
                {
                    int skillId = int.Parse(skillIds[j]);
                    SkillData skillData = skillDic[skillId];
                    if (skillData != null)
                    {
                        skillIconList.Add(skillData.icon);
                    }
                }
                heroCardComponent.Refresh(Utils.GetHeroIconName(skinConfig.skinId), Singleton<LanguageManager>.Instance.getLanguageByTID("skin_name_" + skinConfig.id.ToString()), skillIconList, skinConfig.hp);
                showList.Add(heroCard);
                heroCard.SetActive(false);
                // Marks the skin unlocked locally so selection lists built afterwards include it.
                Singleton<UserDataManager>.Instance.setUnlockSkinId(int.Parse(skinConfig.skinId), true);
            }
        }

        // The row used is POS_X[count - 1], e.g. gold, diamonds and one card give x = -350, 0 and
        // 350, all at y = -40; only the first four items are moved.
        int count = Mathf.Min(showList.Count, POS_X.Length);
        for (int i = 0; i < count; i++)
        {
            Vector3 pos = showList[i].transform.localPosition;
            pos.x = POS_X[count - 1][i];
            pos.y = -40f;
            showList[i].transform.localPosition = pos;
        }
        StartCoroutine(ShowCard(showList));

        // Totals are overwritten only here, after the differences shown above were computed from
        // the previous values.
        Singleton<UserDataManager>.Instance.CoinNum = data.coin;
        Singleton<UserDataManager>.Instance.DiamondNum = data.diamond;
        Singleton<UserDataManager>.Instance.QualifyingScore = data.score;
        EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshHomeGlodAndDiamond, null);
        EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshQualifyingOpenTime, null);
        InfocUtils.ReportDiamondGet(InfocUtils.DIAMOND_GET_TYPE.DIAMOND_GET_TYPE_QUALIFYING_SEASON_REWARD, data.diamond);
    }

    /// <summary>
    /// Activates items in list order and waits _intervals seconds after each, so the first appears
    /// immediately.
    /// </summary>
    private IEnumerator ShowCard(List<GameObject> itemList)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetActive(true);
            yield return new WaitForSeconds(_intervals);
        }
        yield return null;
    }

    private void HideBox()
    {
        _boxNode.SetActive(false);
    }
}
