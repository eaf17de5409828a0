/*
 * Runs the battle royale rank panel. Start places and wires its widgets and shows the activity
 * score row only during a BattleRoyale activity. updateAliveCount shows the alive count, works out
 * the player's activity bonus from rank and kills, and ends the match when one player remains.
 * initView must run to bind the info label and scale the panel to a 1280-wide reference.
 */
using System.Collections.Generic;
using UnityEngine;


public class RoyaleRankManager : MonoBehaviour
{ 
    UILabel Label;

    bool isHeteromorphism;
    Vector3 startPos;
    GameObject activityScore;
    UILabel scoreLabel;
    UISprite scoreSprite;
    UILabel rankLabel;
    UISprite rankSprite;
    UISprite line;
    GameObject rankObj; 
    UISprite scoreBg;      
   
    private ScoreData m_onlineMe = new ScoreData();

    private static int playerAmount = 12;
  
    void Start ()
    {        
        startPos = gameObject.transform.localPosition;
        isHeteromorphism = Singleton<AndroidNativeUtils>.Instance.isHeteromorphism();

        if (isHeteromorphism)
        {
            // Heteromorphism devices get a 40-unit left shift.
            gameObject.transform.localPosition = new Vector3(startPos.x-40, startPos.y, startPos.z);
        }

        scoreBg = transform.Find("rank5v5").GetComponent<UISprite>();
        scoreBg.height = 80;
        activityScore = transform.Find("rank5v5/activityScore").gameObject;
        scoreLabel = activityScore.transform.Find("scoreLabel").GetComponent<UILabel>();
        scoreSprite = activityScore.transform.Find("scoreSprite").GetComponent<UISprite>();
        rankLabel = activityScore.transform.Find("rankLabel").GetComponent<UILabel>();
        rankSprite = activityScore.transform.Find("rankSprite").GetComponent<UISprite>();
        line  = activityScore.transform.Find("line").GetComponent<UISprite>();

        activityScore.SetActive(true);

        // The double-egg activity is checked first, so it decides the sprite when both activities
        // are open.
        if (Singleton<DoubleEggActivityVarDataManger>.Instance.activityGame == (int)GameRunningMode.BattleRoyale &&
            Singleton<DoubleEggActivityVarDataManger>.Instance.IsActivityOpen())
        {           
            scoreSprite.spriteName = "602";
        }
        else if (Singleton<WeekendActivityVarManger>.Instance.activityGame == (int)GameRunningMode.BattleRoyale
            && Singleton<WeekendActivityVarManger>.Instance.IsActivityOpen())
        {
            scoreSprite.spriteName = "601";                        
        }
        else
        {
            // Shrinks the background from the 80 set above to fit without the score row.
            scoreBg.height = 35;
            activityScore.SetActive(false);
        }
    }

    void Awake()
    {
    }

    /// <summary>
    /// Depends on Start having found rankLabel and scoreLabel; Label is optional until initView
    /// runs.
    /// </summary>
    public void updateAliveCount()
    {
        m_onlineMe.rank = Singleton<TempNetData>.Instance.EscapeAlivePlayer;
        if (Label != null)
        {
            Label.text = Singleton<TempNetData>.Instance.EscapeAlivePlayer.ToString();
        }

        rankLabel.text = Singleton<TempNetData>.Instance.EscapeAlivePlayer.ToString();

        int alive = 0;
        int killed = 0;
        int total = 0;
        List<ScoreData> rankList = Singleton<NetDataCache>.Instance.getRankList();
        ScoreData me = new ScoreData();
        // The last entry matching this player's entity id wins, and with no match a freshly
        // constructed ScoreData is used.
        for (int a = 0; a < rankList.Count; a++)
        {
            if (Singleton<TempNetData>.Instance.entityId == rankList[a].eid)
            {
                me = rankList[a];
            }
        }

        if (me.killed <= 10)
        {
            killed = me.killed;
        }
        else
        {
            killed = 10;
        }

        // Bonus is kills capped at 10 plus 11 minus the alive count when 10 or fewer remain, e.g.
        // 3 kills with 4 alive gives 3 + 7 = +10.
        if (Singleton<TempNetData>.Instance.EscapeAlivePlayer <= 10)
        {
            alive = 10 - Singleton<TempNetData>.Instance.EscapeAlivePlayer + 1;
        }
        else
        {
            alive = 0;
        }

        total = alive + killed;
        scoreLabel.text = "+"+ total.ToString();

        // One player left quits the socket task loop before ending the game.
        if(Singleton<TempNetData>.Instance.EscapeAlivePlayer == 1)
        {
            Singleton<NetManager>.Instance.quitTaskLoop(NetConfig.SocketName);//最后一个人出网游局
            GameConfigs.GameOver(GameConfigs.GameOverType.GameOver_BattleRoyale); 
        }
    }

    public void initView()
    {
        Label = transform.FindChild("rank5v5/Label_info").GetComponent<UILabel>();
        transform.localScale = Vector3.one * GameConfigs.width / 1280;
    }

    public void removeView()
    {
        Destroy(gameObject);
    }

    public ScoreData MeItem
    {
        get { return m_onlineMe; }
    }
}
