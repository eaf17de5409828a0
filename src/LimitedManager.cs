/*
 * Keeps the limited mode's live ranking panel in step with the rank list held in NetDataCache.
 * RankManager calls initView right after instantiating the prefab. initView collects each row's
 * child labels and sizes m_onlineList. Unity's Start then offsets the panel and shows or hides the
 * score badges according to the running events. Each onRankingUpdate call runs sortList, which
 * copies the cached entries into m_onlineList and the local player's entry into m_onlineMe, then
 * redraws the rows with showRankView or showNoramlView. The last row is always given to the local
 * player.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 限定模式 实时排名
/// </summary>
public class LimitedManager : MonoBehaviour
{
    private List<ScoreData> rankList;
    /// <summary>
    /// SerializeField covers only the field right after it, so this is the one list filled from the
    /// inspector. Its Count becomes rankCount in initView, and the children of row i supply
    /// m_nameList[i] and m_killedList[i].
    /// </summary>
    [SerializeField][Header("排行榜排名Label")]
    private List<UILabel> m_rankList = new List<UILabel>();       //排行榜数组
    /// <summary>
    /// This list and the next are appended to by initView from each row's Label1 and Label2
    /// children. A second initView call appends again, so only the first rankCount entries line up
    /// with the rows.
    /// </summary>
    [Header("排行榜名字Label")]
    private List<UILabel> m_nameList = new List<UILabel>();       //排行榜数组
    [Header("排行榜击杀数量Label")]
    private List<UILabel> m_killedList = new List<UILabel>();       //排行榜数组
    private GameObject mvpObject;

    /// <summary>
    /// Stays 5 until initView sets it to m_rankList.Count, and the last of these rows is the local
    /// player's.
    /// </summary>
    private int rankCount = 5;

    //留着复用
    private UISprite scoreSprite;
    private UISprite m_scoreSprite;
    private UILabel scoreLabel;
    private UILabel m_scoreLabel;

    /// <summary>
    /// initView creates rankCount + 1 entries. sortList overwrites them in place from slot 0, and
    /// slots it doesn't reach keep values from an earlier update.
    /// </summary>
    List<ScoreData> m_onlineList = new List<ScoreData>();//记录同一地图在线玩家排行
    /// <summary>
    /// Kept between updates. If the local player is missing from the cache list, it keeps the last
    /// values seen, which is rank 100 and an empty name before any update.
    /// </summary>
    ScoreData m_onlineMe = new ScoreData();//与同一地图在线玩家比较得出的真实该名次

    /// <summary>
    /// 一位存储在线玩家数据
    /// </summary>
    ScoreData m_onlineTemp = new ScoreData();

    #region 宝箱系统
    public ScoreData MeItem
    {
        get
        {
            return m_onlineMe;
        }
    }

    private bool isHeteromorphism;
    private Vector3 startPos;
    /// <summary>
    /// Moves the panel 40 units left when isHeteromorphism reports true, then sets the badges. The
    /// double-egg event check takes precedence over the weekend one, and with neither running every
    /// row badge and the Label_6 badge are hidden.
    /// </summary>
    void Start()
    {
        startPos = gameObject.transform.localPosition;
        isHeteromorphism = Singleton<AndroidNativeUtils>.Instance.isHeteromorphism();
        if (isHeteromorphism)
        {
            gameObject.transform.localPosition = new Vector3(startPos.x - 40, startPos.y, startPos.z);
        }

        // 排行榜旁边显示X2按钮
        m_scoreLabel = transform.Find("Label_6/scoreLabel").GetComponent<UILabel>();
        m_scoreSprite = transform.Find("Label_6/scoreSprite").GetComponent<UISprite>();
        m_scoreSprite.gameObject.SetActive(true);
        m_scoreLabel.gameObject.SetActive(true);

        // Walks Label_1 up to Label_(m_rankList.Count - 1) and resets Label_6's badge on each
        // pass. With fewer than two entries in m_rankList, the loop doesn't run and Label_6's
        // badge stays shown.
        for (int i = 1; i < m_rankList.Count; i++)
        {
            scoreSprite = transform.Find("Label_" + i + "/scoreSprite").GetComponent<UISprite>();
            scoreLabel = transform.Find("Label_" + i + "/scoreLabel").GetComponent<UILabel>();
            scoreSprite.gameObject.SetActive(true);
            scoreLabel.gameObject.SetActive(true);


            if (Singleton<DoubleEggActivityVarDataManger>.Instance.activityGame == 3 && Singleton<DoubleEggActivityVarDataManger>.Instance.IsActivityOpen())
            {
                scoreSprite.spriteName = "602";
                m_scoreSprite.spriteName = "602";
            }
            else if (Singleton<WeekendActivityVarManger>.Instance.activityGame == 3 && Singleton<WeekendActivityVarManger>.Instance.IsActivityOpen())
            {
                // 周末活动图片
                scoreSprite.spriteName = "601";
                m_scoreSprite.spriteName = "601";
            }
            else
            {
                scoreSprite.gameObject.SetActive(false);
                scoreLabel.gameObject.SetActive(false);
                m_scoreSprite.gameObject.SetActive(false);
                m_scoreLabel.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Must run before onRankingUpdate, which indexes m_onlineList and mvpObject. Every row, and
    /// any Label0 child, starts hidden until a view method fills it.
    /// </summary>
    public void initView()
    {
        rankCount = m_rankList.Count;
        for (int i = 0; i < rankCount; i++)
        {
            UILabel label = m_rankList[i];
            label.gameObject.SetActive(false);
            m_nameList.Add(label.transform.Find("Label1").GetComponent<UILabel>());
            m_killedList.Add(label.transform.Find("Label2").GetComponent<UILabel>());

            var temp = label.transform.Find("Label0");
            if (temp)
            {
                temp.gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < rankCount + 1; ++i)
        {
            m_onlineList.Add(new ScoreData());
        }

        mvpObject = transform.Find("Label_1").Find("mvp").gameObject;
    }
    #endregion

    public void removeView()
    {
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// The refresh is skipped when the player or its event object is missing, when the player is
    /// dead, during the first game, or when the cache list is empty. In those cases the rows keep
    /// what they last showed.
    /// </summary>
    public void onRankingUpdate()
    {
        //在线数据
        if (GameValues.Instance.player == null || GameValues.Instance.m_playerEvent == null || GameValues.Instance.m_playerEvent.getIsDead())
        {
            return;
        }
        if (UserDataManager.Instance.getIsFirstGame())
        {
            return;
        }
        rankList = NetDataCache.Instance.getRankList();

        if (rankList.Count <= 0)
        {
            return;
        }

        //先排序，然后再赋值
        sortList();

        // The leader's kills choose the layout. Zero means no one has scored, so the ranks, the bg
        // sprites and the MVP mark are hidden.
        if (m_onlineList[0].killed == 0)
        {
            showNoramlView();
        }
        else
        {
            showRankView();
        }
    }

    /// <summary>
    /// 同一地图中设排行榜
    /// </summary>
    public void sortList()
    {
        // i is the next slot to write in m_onlineList and myPosition is the slot holding the local
        // player. Entries are taken in the cache list's order and are not reordered here.
        int i = 0;
        int count = rankList.Count;
        int myPosition = 0;
        for (int j = 0; j < count; ++j)
        {
            m_onlineTemp = rankList[j];
            
            // Only the first rankCount entries can take a slot. A local entry found later only
            // updates m_onlineMe and resets myPosition to 0, so no name swap happens.
            if (j < rankCount)
            {
                //判断是否是自己，是自己则给与特殊标识
                if (m_onlineTemp.eid == TempNetData.Instance.entityId)
                {
                    m_onlineMe.rank = m_onlineTemp.rank;
                    m_onlineMe.name = m_onlineTemp.name;
                    m_onlineMe.killed = m_onlineTemp.killed;
                    m_onlineMe.eid = m_onlineTemp.eid;
                    myPosition = i;
                    // The score drops by 2 per place from 20: rank 1 gives 20, rank 3 gives 16,
                    // rank 11 gives 0 and rank 12 gives -2. It is only written when the local
                    // entry is among the first rankCount entries.
                    int score = 20 - (m_onlineTemp.rank - 1) * 2;
                    if (m_scoreLabel != null)
                    {
                        m_scoreLabel.text = score.ToString();
                    }

                    // A local entry ranked beyond rankCount takes no slot and i doesn't advance,
                    // so the next entry fills that slot.
                    if (m_onlineTemp.rank > rankCount)
                    {
                        continue;
                    }
                    m_onlineList[i].rank = m_onlineTemp.rank;
                    m_onlineList[i].name = m_onlineTemp.name;
                    m_onlineList[i].killed = m_onlineTemp.killed;
                    m_onlineList[i].eid = m_onlineTemp.eid;
                    i++;
                }
                else
                {
                    m_onlineList[i].rank = m_onlineTemp.rank;
                    m_onlineList[i].name = m_onlineTemp.name;
                    m_onlineList[i].killed = m_onlineTemp.killed;
                    m_onlineList[i].eid = m_onlineTemp.eid;
                    i++;
                }
            }
            else if (m_onlineTemp.eid == TempNetData.Instance.entityId)
            {
                m_onlineMe.rank = m_onlineTemp.rank;
                m_onlineMe.name = m_onlineTemp.name;
                m_onlineMe.killed = m_onlineTemp.killed;
                m_onlineMe.eid = m_onlineTemp.eid;
                myPosition = 0;
            }
        } // end for

        // On a kill tie with the leader, when our entry is among the first rankCount entries, the
        // local player's name is shown on top and the leader's name goes to our slot. Only names
        // swap; rank and kills stay.
        if (m_onlineList[0].killed == m_onlineMe.killed && myPosition != 0)
        {
            //前面已经排序过需要去掉以前的
            string tempName = m_onlineList[0].name;
            // Example: leader A and local player B both have 10 kills and B is in slot 2, so slot
            // 0 now reads B and slot 2 reads A.
            m_onlineList[0].name = m_onlineMe.name;
            m_onlineList[myPosition].name = tempName;
        }
    }

    /// <summary>
    /// 显示排行榜内容,分5，6，榜单显示
    /// </summary>
    public void showRankView()
    {
        mvpObject.SetActive(true);
        int standardRank = 0;
        for (int i = 0; i < rankList.Count; ++i)
        {
            if (standardRank >= rankCount)
            {
                // 排行最前数据已到5位。结束
                break;
            }

            ScoreData scoreData = m_onlineList[i];
            string nameStr = scoreData.name;
            string numStr = scoreData.killed.ToString();

            m_rankList[standardRank].gameObject.SetActive(true);
            m_nameList[standardRank].text = nameStr;
            m_rankList[standardRank].text = scoreData.rank.ToString();
            m_killedList[standardRank].text = numStr.ToLower();

            Utils.resetLabelText(m_nameList[standardRank]);

            var transform = m_rankList[standardRank].transform.Find("bg");
            if (transform)
            {
                transform.gameObject.SetActive(true);
            }
            standardRank++;
        }

        for (int i = standardRank; i < 5; i++)
        {
            m_rankList[i].gameObject.SetActive(false);
        }

        // The last row is then overwritten with the local player, whatever it held, and shown
        // again even if the loop hid it. With 5 rows and 8 entries, rows 0–3 show the first four
        // slots and row 4 shows the local player.
        m_rankList[rankCount - 1].text = m_onlineMe.rank.ToString();
        m_rankList[rankCount - 1].gameObject.SetActive(true);
        m_nameList[rankCount - 1].text = m_onlineMe.name;
        m_killedList[rankCount - 1].text = m_onlineMe.killed.ToString();

        Utils.resetLabelText(m_nameList[rankCount - 1]);

        var bgTrans = m_rankList[rankCount - 1].transform.Find("bg");
        if (bgTrans)
        {
            bgTrans.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 生成没有击杀的角色排行榜
    /// </summary>
    public void showNoramlView()
    {
        mvpObject.SetActive(false);
        int standardRank = 0;
        for (int i = 0; i < rankList.Count; ++i)
        {
            if (standardRank >= rankCount)
            {
                break;
            }

            ScoreData scoreData = m_onlineList[i];

            m_rankList[standardRank].gameObject.SetActive(true);
            // Rank text is blanked and the bg sprite hidden, because with no kills there is no
            // order to show.
            m_rankList[standardRank].text = string.Empty;
            m_killedList[standardRank].text = scoreData.killed.ToString();
            m_nameList[standardRank].text = scoreData.name;

            Utils.resetLabelText(m_nameList[standardRank]);

            var bgTrans = m_rankList[standardRank].transform.Find("bg");
            if (bgTrans)
            {
                bgTrans.gameObject.SetActive(false);
            }
            standardRank++;
        }

        for (int i = standardRank; i < 5; ++i)
        {
            m_rankList[i].gameObject.SetActive(false);
        }

        // As in showRankView, the last row shows the local player, here without a rank number.
        m_rankList[rankCount - 1].text = string.Empty;
        m_rankList[rankCount - 1].gameObject.SetActive(true);
        m_nameList[rankCount - 1].text = m_onlineMe.name;
        m_killedList[rankCount - 1].text = m_onlineMe.killed.ToString();

        Utils.resetLabelText(m_nameList[rankCount - 1]);

        var trans = m_rankList[rankCount - 1].transform.Find("bg");
        if (trans)
        {
            trans.gameObject.SetActive(false);
        }
    }
}
