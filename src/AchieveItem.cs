/*
 * Shows one achievement row. RefreshItem takes a status record, looks up the matching static
 * entry, adds a view for the first reward and calls RefreshAchieveData, which picks one of three
 * layouts from the status. Pressing the claim button sends a request with the user, achievement
 * and activity ids. The reply handler marks the record claimed, reloads prop data and redraws the
 * row. It then copies any changed coin or diamond totals into the user data and raises the home
 * refresh event.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class AchieveItem : MonoBehaviour
{

    private GameObject rewardItems;

    private UILabel achieveDesc;//成就达成条件描述
    public UILabel achieveDesc2;//成就奖励描述
    private UILabel finishedLabel;//以达成Label
    private GameObject rewardPref;//奖品Item预设
    private UIButton getRewardBtn;//领取奖励
    private UILabel achieveProgress;//成就完成进度
    private UISprite finishedSprite;

    private AchievementDicItem achieveDicItem;//数据 成就信息表Item 
    public DoubleEggAchievementVarDataItem achieveVarItem;//数据 成就状态表Item

    List<RewardGirdItem> rewardItem;

    // Use this for initialization

    void Awake()
    {
        // Awake runs as soon as the object is instantiated, so these fields are set before any
        // caller can invoke RefreshItem.
        InitComponent();
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }

    private void InitComponent()
    {
        rewardItems = transform.Find("RewardItems").gameObject;
        achieveDesc = transform.Find("AchieveLabel/achieveLabel").GetComponent<UILabel>();
        achieveDesc2 =  transform.Find("AchieveLabel/achieveDesc").GetComponent<UILabel>();
        finishedLabel = transform.Find("AchieveLabel/finishedLabel").GetComponent<UILabel>();
        getRewardBtn = transform.Find("GetRewardButton").GetComponent<UIButton>();
        achieveProgress = transform.Find("Progress").GetComponent<UILabel>();
        finishedSprite = transform.Find("finishedSprite").GetComponent<UISprite>();
        // The reward prefab is loaded once here and instantiated on every RefreshItem call.
        rewardPref = Resources.Load("UIPanels/RewardItem") as GameObject;
        // The click passes the button's GameObject, which the handler ignores; achieveVarItem must
        // already have been set by RefreshItem.
        UIEventListener.Get(getRewardBtn.gameObject).onClick = GetAchievementRewardLogic;
    }
    /// <summary>
    /// 领取奖励逻辑
    /// </summary>
    /// <param name="go"></param>
    public void GetAchievementRewardLogic(GameObject go)
    {
        // The loading overlay stays up until GetAchievementBackCallLogic hides it.
        UIManager.showLoading(true);
        JsonObject sendValuesJson = new JsonObject();
        sendValuesJson.encode("user", UserDataManager.Instance.UserId);
        sendValuesJson.encode("id", achieveVarItem.achievementId);
        sendValuesJson.encode("activityId", ActivityConstant.CurChooseActivityId);

        // The reply is handled later in GetAchievementBackCallLogic; the returned string is not
        // used.
        string strSendValues = NetManager.Instance.call(NetConfig.HttpTaskType.HttpTaskType_Achievement_Prop, sendValuesJson, string.Empty, GetAchievementBackCallLogic);
    }
    /// <summary>
    /// 奖励领取回调
    /// </summary>
    /// <param name="netData"></param>
    public void GetAchievementBackCallLogic(NetData netData)
    {
        // The overlay is hidden before parsing, so it clears even when the reply has no data
        // block.
        UIManager.showLoading(false);
        GetAchievementDataBase GetAchievementData = JsonMapper.ToObject<GetAchievementDataBase>(netData._data);
        if (GetAchievementData != null && GetAchievementData.data != null)
        {
            // Code 1 is the only success value; any other code only shows the failure tip.
            if (GetAchievementData.data.code == 1)
            {
                //领奖成功 提示 并且 更新 相关数据
                TipsManager.Instance.showTipOnce("领取成功！", new Vector3(0,GameConfigs.height / 10.0f * 2,0f ), false);
                // Status 3 means claimed, so RefreshAchieveData below switches the row to the
                // claimed layout.
                achieveVarItem.achievementStatus = 3;
                // Changed values are applied first, then the final values reload the prop table,
                // so the coin and diamond lookups below read the post-claim totals.
                PropVarDataManger.Instance.RefreshAllPropStr(GetAchievementData.data.changeValue);
                PropVarDataManger.Instance.InitDataFromHttp40(GetAchievementData.data.finalValue);
                RefreshAchieveData();
                //更新本地数据
                PropVarDataItem item = PropVarDataManger.Instance.GetPropVarDataItemOfPropId(ActivityConstant.PROP_COIN_ID);
                // Each currency raises the home refresh event only when its total differs, so one
                // claim can raise it zero, one or two times.
                if (item != null && item.propNum != UserDataManager.Instance.CoinNum) {
                    UserDataManager.Instance.CoinNum = item.propNum;
                    EventDispatcher.instance.InvokeEvent (EventNameList.eEventRefreshHomeGlodAndDiamond, null);

                }
                PropVarDataItem item2 = PropVarDataManger.Instance.GetPropVarDataItemOfPropId(ActivityConstant.PROP_DIAMOND_ID);
                if (item2 != null && item2.propNum != UserDataManager.Instance.DiamondNum) {
                    UserDataManager.Instance.DiamondNum = item2.propNum;
                    EventDispatcher.instance.InvokeEvent (EventNameList.eEventRefreshHomeGlodAndDiamond, null);
                }
            }
            else
            {
                TipsManager.Instance.showTipOnce("领取失败！", new Vector3(0,GameConfigs.height / 10.0f * 2,0f ), false);
                //领取失败 逻辑
            }
        }
    }
    /// <summary>
    /// 刷新Item
    /// </summary>
    /// <param name="varDataItem"></param>
    public void RefreshItem(DoubleEggAchievementVarDataItem varDataItem)
    {
        achieveVarItem = varDataItem;
        //从数据管理类中获得 ACHIEVEMENT--DIC 与 achievementVarItem的两个数据Item 拿到静态 与 动态数据
        achieveDicItem = AchievementDicDataManger.Instance.getPropDicItemOfKey(varDataItem.achievementId);
        print ("varDataItem.achievementId" + varDataItem.achievementId);
        if (achieveDicItem == null)
        {
            Debugger.LogError("achieveDicItem== nullachieveDicItem== nullachieveDicItem== null");
        }
        // Parses the static entry's rewardStr into reward items; see AchievementDicItem.
        rewardItem = achieveDicItem.GetAllRewardGirdItems();

        //生成一组奖励
        GameObject rewards = NGUITools.AddChild(rewardItems, rewardPref);//添加奖励

        rewards.transform.localPosition = new Vector3(-415.0f, 10.0f, 0);

        // Only the first parsed reward is shown, so rewardStr needs at least one entry; each call
        // adds another reward view under RewardItems.
        rewards.GetComponent<RewardItem>().SetPropGirdItem(rewardItem[0]);

        RefreshAchieveData();
    }

    public void RefreshAchieveData()
    {
        achieveDesc.text = achieveDicItem.achievementName;
        achieveDesc2.text = achieveDicItem.achievementDesc;
        // The finished label reuses the description text and is only visible in the claimed
        // layout.
        finishedLabel.text = achieveDicItem.achievementDesc;
        // Status values are 1 not finished, 2 finished but unclaimed and 3 claimed; any other
        // value leaves visibility as it was.
        switch (achieveVarItem.achievementStatus)
        {
            case 1 ://未完成
                SetNotFinished();
                break;
            case 2 ://已完成未领取
                SetFinishedWithNoGet();
                break;
            case 3 ://已领取
                SetHaveGet();
                break;
            default:
                break;
        }


    }

    private void SetNotFinished()
    {
        getRewardBtn.gameObject.SetActive(false);
        finishedSprite.gameObject.SetActive(false);
        // Progress shows as current over required; for example, progress 3 with requireNum 10
        // gives "3/10".
        achieveProgress.text = achieveVarItem.achievementProgress + "/" + achieveDicItem.requireNum;
        achieveProgress.gameObject.SetActive(true);
        finishedLabel.gameObject.SetActive(false);
        achieveDesc.gameObject.SetActive(true);
        achieveDesc2.gameObject.SetActive(true);
    }

    private void SetFinishedWithNoGet()
    {
        // This is the only state that shows the claim button.
        getRewardBtn.gameObject.SetActive(true);
        finishedSprite.gameObject.SetActive(false);
        achieveProgress.gameObject.SetActive(false);
        finishedLabel.gameObject.SetActive(false);
        achieveDesc.gameObject.SetActive(true);
        achieveDesc2.gameObject.SetActive(true);
    }

    private void SetHaveGet()
    {
        // The claimed state hides the button, the progress and both descriptions, and shows the
        // finished sprite and label.
        getRewardBtn.gameObject.SetActive(false);
        finishedSprite.gameObject.SetActive(true);
        achieveProgress.gameObject.SetActive(false);
        finishedLabel.gameObject.SetActive(true);
        achieveDesc.gameObject.SetActive(false);
        achieveDesc2.gameObject.SetActive(false);
    }
}
