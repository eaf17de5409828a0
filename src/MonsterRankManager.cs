/*
 * Shows the live ranking panel for the new unlimited modes, with each entry's rank, name, score,
 * player kills and monster kills. After RankManager instantiates it, initView gathers each row's
 * labels and sizes the lists. onRankingUpdate then runs sortList, which copies the NetDataCache
 * rank list into m_onlineList and the local player into m_onlineMe, and refreshRankView draws
 * them. The last label row is reserved for the local player. SetRank rewrites a label only when
 * its value differs from what that row last showed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 无限模式-野怪背包 实时排名
/// </summary>
public class MonsterRankManager : MonoBehaviour
{
    private List<ScoreData> rankDataList;
    [SerializeField][Header("排行榜排名Label")]
    private List<UILabel> m_rankList = new List<UILabel>();       //排行榜数组
    [Header("排行榜名字Label")]
    private List<UILabel> m_nameList = new List<UILabel>();       //排行榜数组
    [Header("排行榜分数Label")]
    private List<UILabel> m_scoreList = new List<UILabel>();       //排行榜数组
    [Header("排行榜击杀数量Label")]
    private List<UILabel> m_killedList = new List<UILabel>();       //排行榜数组
    [Header("排行榜击杀怪物数量Label")]
    private List<UILabel> m_killedMonsterList = new List<UILabel>();       //排行榜数组

    /// <summary>
    /// initView sets this to m_rankList.Count - 1. With 6 row labels, rows 0–4 list the top five
    /// and row 5 is the local player.
    /// </summary>
    private int rankCount = 5;

    // 排行榜奖励 ↓
    private List<ScoreData> m_onlineList = new List<ScoreData>();//记录同一地图在线玩家排行
    /// <summary>
    /// Kept across updates, so when the local player is absent from the cache list the previous
    /// values remain.
    /// </summary>
    private ScoreData m_onlineMe = new ScoreData();//与同一地图在线玩家比较得出的真实该名次
    // 排行榜奖励 ↑
    #region 宝箱系统
    private GameObject mvpObject;

    public ScoreData MeItem
    {
        get
        {
            return m_onlineMe;
        }
    }

    private bool isHeteromorphism;
    private Vector3 startPos;
    void Start()
    {
        startPos = gameObject.transform.localPosition;
        isHeteromorphism = Singleton<AndroidNativeUtils>.Instance.isHeteromorphism();
        if (isHeteromorphism)
        {
            gameObject.transform.localPosition = new Vector3(startPos.x - 40, startPos.y, startPos.z);
        }
    }

    public void initView()
    {
        // The loop below covers every row, including the local player's row at index rankCount.
        rankCount = m_rankList.Count-1;
        for (int i = 0; i <= rankCount; i++)
        {
            UILabel label = m_rankList[i];
            label.gameObject.SetActive(false);
            m_nameList.Add(label.transform.Find("Label1").GetComponent<UILabel>());
            m_scoreList.Add(label.transform.Find("Label2").GetComponent<UILabel>());
            m_killedList.Add(label.transform.Find("Label3").GetComponent<UILabel>());
            m_killedMonsterList.Add(label.transform.Find("Label4").GetComponent<UILabel>());

            var temp = label.transform.Find("Label0");
            if (temp)
            {
                temp.gameObject.SetActive(false);
            }
        }

        // 排行榜数据初始化 ↓
        for (int i = 0; i < rankCount; ++i)
        {
            // There is one entry per top row only, because the local player's row reads
            // m_onlineMe.
            m_onlineList.Add(new ScoreData());
        }
        // 排行榜数据初始化 ↑

        mvpObject = transform.Find("Label_1").Find("mvp").gameObject;
    }
    #endregion

    public void removeView()
    {
        GameObject.Destroy(gameObject);
    }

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
        rankDataList = NetDataCache.Instance.getRankList();

        if (rankDataList.Count <= 0)
        {
            return;
        }

        //先排序，然后再赋值
        sortList();
        refreshRankView();
    }

    /// <summary>
    /// 同一地图中设排行榜
    /// </summary>
    public void sortList()
    {
        // Entries are copied in the cache list's order. myPosition is the local entry's index in
        // that list, which is also its slot when below rankCount.
        int listNums = rankDataList.Count;
        int myPosition = 0;
        for (int j = 0; j < listNums; ++j)
        {
            ScoreData scoreTemp = rankDataList[j];

            //判断是否是自己，是自己则给与特殊标识
            if (scoreTemp.eid == TempNetData.Instance.entityId)
            {
                m_onlineMe.rank = scoreTemp.rank;
                m_onlineMe.name = scoreTemp.name;
                m_onlineMe.killed = scoreTemp.killed;
                m_onlineMe.eid = scoreTemp.eid;
                m_onlineMe.score = scoreTemp.score;
                m_onlineMe.killMonsterNum = scoreTemp.killMonsterNum;
                myPosition = j;
            }

            // 保展示数量的排行榜
            if (j < rankCount)
            {
                // Slot j mirrors list entry j, so with a short list the later slots keep values
                // from earlier updates.
                m_onlineList[j].rank = scoreTemp.rank;
                m_onlineList[j].name = scoreTemp.name;
                m_onlineList[j].killed = scoreTemp.killed;
                m_onlineList[j].eid = scoreTemp.eid;
                m_onlineList[j].score = scoreTemp.score;
                m_onlineList[j].killMonsterNum = scoreTemp.killMonsterNum;
            }
        } // end for

        // Names swap only when the local entry sits in a top row other than the first and ties the
        // leader on kills, monster kills and score.
        if (myPosition != 0 && myPosition < rankCount && m_onlineList[0].killed == m_onlineMe.killed && m_onlineList[0].killMonsterNum == m_onlineMe.killMonsterNum && m_onlineList[0].score == m_onlineMe.score)
        {
            //前面已经排序过需要去掉以前的
            string tempName = m_onlineList[0].name;
            m_onlineList[0].name = m_onlineMe.name;
            m_onlineList[myPosition].name = tempName;
        }
    }

    /// <summary>
    /// 显示排行榜内容
    /// </summary>
    public void refreshRankView()
    {
        mvpObject.SetActive(true);
        int temp = 0;
        // Fills min(rankDataList.Count, rankCount) rows, and the loop below hides the remaining
        // top rows.
        for (int i = 0; i < rankDataList.Count; ++i)
        {
            if (temp >= rankCount)
            {
                break;
            }
            m_rankList[temp].gameObject.SetActive(true);
            SetRank(temp, m_onlineList[i]);

            temp++;
        }

        for (int i = temp; i < rankCount; i++)
        {
            m_rankList[i].gameObject.SetActive(false);
        }

        Singleton<TempNetData>.Instance.score = m_onlineMe.score;

        // Row rankCount always shows the local player, even when the player also appears among the
        // top rows.
        m_rankList[rankCount].gameObject.SetActive(true);

        SetRank(rankCount, m_onlineMe);
    }

    /// <summary>
    /// Holds the last values written per row. It is sized rankCount + 1 on first use, so it must
    /// not be created before initView sets rankCount.
    /// </summary>
    private ScoreData[] mCachedScores;

    /// <summary>
    /// Compares each field with the row's cached copy and writes only the labels that changed. The
    /// MinValue and null starting values make a row's first call write each numeric label and any
    /// non-null name. Labels changed anywhere else aren't rewritten until the value itself changes.
    /// </summary>
    private void SetRank(int index, ScoreData score)
    {
        if (mCachedScores == null)
        {
            mCachedScores = new ScoreData[rankCount + 1];
            for (int i = 0; i <= rankCount; ++i)
            {
                mCachedScores[i] = new ScoreData()
                {
                    eid = long.MinValue,
                    icon = int.MinValue,
                    killed = int.MinValue,
                    killMonsterNum = int.MinValue,
                    name = null,
                    rank = int.MinValue,
                    score = int.MinValue,
                };
            }
        }

        // This is a reference into the array, so the assignments below update the cache.
        ScoreData previousScore = mCachedScores[index];
        if (previousScore.rank != score.rank)
        {
            m_rankList[index].text = score.rank.ToString();
            previousScore.rank = score.rank;
        }

        if (previousScore.name != score.name)
        {
            m_nameList[index].text = score.name;
            Utils.resetLabelText(m_nameList[index]);
            previousScore.name = score.name;
        }

        if (previousScore.killed != score.killed)
        {
            m_killedList[index].text = score.killed.ToString();
            previousScore.killed = score.killed;
        }

        if (previousScore.score != score.score)
        {
            m_scoreList[index].text = score.score.ToString();
            previousScore.score = score.score;
        }

        if (previousScore.killMonsterNum != score.killMonsterNum)
        {
            m_killedMonsterList[index].text = score.killMonsterNum.ToString();
            previousScore.killMonsterNum = score.killMonsterNum;
        }
    }
}
