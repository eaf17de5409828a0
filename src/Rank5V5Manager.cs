/*
 * Runs the 5v5 in-match score panel. Start localizes the labels, shifts the panel left on devices
 * reported as heteromorphic, finds the win/kill activity rows and shows them only when one of two
 * activity managers reports game 5. Each update5V5Online call reads the red and blue rank lists
 * from the net cache. It sums kills per team, finds the local player's entry and each team's top
 * killer, and writes the labels. It then calls calculateRank5V5PositionAndData, which resizes the
 * background and moves rows according to which teams have kills. Start must run before the other
 * methods, since they use the child objects it finds.
 */
using UnityEngine;
using System.Collections.Generic;

public class Rank5V5Manager : MonoBehaviour {
    public UILabel teamWinDifkillNum;

    public UILabel ownCharacter;
    public UILabel ownKilledNum;

    public UILabel enemyCharacter;
    public UILabel enemyKilledNum;
   
    public UILabel ownFistNumName;
    public UILabel ownFistNum;
    public UISprite ownFistMvp;

    public UILabel enemyFistNumName;
    public UILabel enemyFistNum;
    public UISprite enemyFistMvp;

    public UILabel myKillScoreCharacter;
    public UILabel myKilledNum;

    public GameObject line;
    public GameObject line1;
    public GameObject ownFistNumNode;
    public GameObject enemyFistNumNode;
    public GameObject meNode;

    public UISprite rank5V5bg;

    /// <summary>
    /// Cached entries start as empty ScoreData objects so the kill comparisons work before any data
    /// arrives. update5V5Online replaces them with list entries, and clearLabelDifValue resets
    /// them.
    /// </summary>
    private ScoreData meItem = new ScoreData();
    private ScoreData redFistNumItem = new ScoreData();
    private ScoreData blueFistNumItem = new ScoreData();

    List<ScoreData> rankRedList;
    List<ScoreData> rankBlueList;

    bool isHeteromorphism = false;
    Vector3 startPos;
    /// <summary>
    /// Added to every background height in calculateRank5V5PositionAndData through
    /// isAddAvtivityHeight when the activity rows are hidden, removing their space.
    /// </summary>
    private static int activityHeight = -72;
  
    void Start() {
        // The original position is kept so the heteromorphic shift is applied from it exactly
        // once.
        startPos = gameObject.transform.localPosition;

        isHeteromorphism = Singleton<AndroidNativeUtils>.Instance.isHeteromorphism();
        if (isHeteromorphism) {
            gameObject.transform.localPosition = new Vector3(startPos.x - 40, startPos.y, startPos.z);
        }

        if (myKillScoreCharacter) myKillScoreCharacter.text = Singleton<LanguageManager>.Instance.getLanguageByTID("myslfy_score_tips");
        if (ownCharacter) ownCharacter.text = Singleton<LanguageManager>.Instance.getLanguageByTID("own_team_character");
        if (enemyCharacter) enemyCharacter.text = Singleton<LanguageManager>.Instance.getLanguageByTID("enemy_team_character");


        // Each activity row sits 36 units below the previous one: killObj below meNode, then
        // winObj below killObj.
        offset = new Vector3(0, -36, 0);
        // These children and their Label1, Label2 and jian children must exist; transform.Find
        // returns null otherwise, and the member accesses that follow would throw.
        winObj = transform.Find("winScore").gameObject;
        killObj = transform.Find("killScore").gameObject;

        winLabel = winObj.transform.Find("Label2").GetComponent<UILabel>();
        killLabel = killObj.transform.Find("Label2").GetComponent<UILabel>();

        winSprite = winObj.transform.Find("jian").GetComponent<UISprite>();
        killSprite = killObj.transform.Find("jian").GetComponent<UISprite>();

        winObj.transform.Find("Label1").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("5v5_win_score");
        killObj.transform.Find("Label1").GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("5v5_kill_score");

        // The double-egg manager is checked first, so if both managers report game 5 its sprite
        // names are used.
        if (Singleton<DoubleEggActivityVarDataManger>.Instance.activityGame == 5) {
            winSprite.spriteName ="602";
            killSprite.spriteName = "602";

            isActivityOpen = true;
        }
        else if (Singleton<WeekendActivityVarManger>.Instance.activityGame == 5)
        {
            winSprite.spriteName ="601";
            killSprite.spriteName = "601";

            isActivityOpen = true;   
        }
        else { 
            // With no activity the rows are hidden, and isAddAvtivityHeight then shrinks the
            // background by 72.
            isActivityOpen = false;
            winObj.gameObject.SetActive(false);
            killObj.gameObject.SetActive(false);          
        }
    }

    #region action
   
    private GameObject winObj;
    private GameObject killObj;
    private UILabel winLabel;
    private UILabel killLabel;
    private UISprite winSprite;
    private UISprite killSprite;
    public void initActivityCompnent()
    {
    }

    public void initView()
    {  
        
    }

    public void removeView()
    {
        // Destroys the parent object, removing the whole panel together with this component.
        Destroy(this.transform.parent.gameObject);
    }

    /// <summary>
    /// Resets labels and cached entries but not the team totals held in TempNetData. The next
    /// update therefore shows those stored totals again.
    /// </summary>
    public void clearLabelDifValue()
    {
        Debugger.Log("clearLabelDifValue......");
        if (ownKilledNum) ownKilledNum.text = "0";
        if (enemyKilledNum) enemyKilledNum.text = "0";


        if (ownFistNum) ownFistNum.text = "0";
        if (enemyFistNum) enemyFistNum.text = "0";

        if (myKilledNum)
        {
            myKilledNum.text = "0";
            // killLabel is reset only when myKilledNum is assigned.
            killLabel.text = "0"; 
        }

        if (teamWinDifkillNum) teamWinDifkillNum.text = "0";

        this.meItem = new ScoreData();
        // Fresh entries with zero kills let the next top-killer scan pick any player with at least
        // one kill.
        this.redFistNumItem = new ScoreData();
        this.blueFistNumItem = new ScoreData();
    }

    public void update5V5Online() {

        // Count is read straight away, so both cached lists must be non-null.
        rankRedList = Singleton<NetDataCache>.Instance.getRank5V5RedList();
        rankBlueList = Singleton<NetDataCache>.Instance.getRank5V5BlueList();

        if (rankRedList.Count > 0)
        {
            int cur5V5RedKilled = 0;
            for (int i = 0; i < rankRedList.Count; i++)
            {
                cur5V5RedKilled = cur5V5RedKilled + rankRedList[i].killed;

                // If the local entity id appears in both lists, the blue match wins because blue
                // is scanned second.
                if (rankRedList[i].eid == Singleton<TempNetData>.Instance.entityId)
                {
                    meItem = rankRedList[i];
                }

                // The strict comparison keeps the earlier entry on ties. The cached top killer
                // also carries over between calls, so it changes only when someone exceeds its
                // count. Example: cached 3 kills, entries with 3 and 4, and the 4-kill entry is
                // taken.
                if (redFistNumItem.killed < rankRedList[i].killed)
                {
                    redFistNumItem = rankRedList[i];
                }
            }

            // Stored totals only ever rise. Example: stored 7 and new sum 5, so the label still
            // shows 7.
            if (cur5V5RedKilled > Singleton<TempNetData>.Instance.redAllKills)
            {
                 Singleton<TempNetData>.Instance.redAllKills = cur5V5RedKilled;
            }
        }

        if (rankBlueList.Count > 0)
        {
            int cur5V5BlueKilled = 0;
            for (int i = 0; i < rankBlueList.Count; i++)
            {
                cur5V5BlueKilled = cur5V5BlueKilled + rankBlueList[i].killed;

                if (rankBlueList[i].eid == Singleton<TempNetData>.Instance.entityId)
                {
                    meItem = rankBlueList[i];
                }

                if (blueFistNumItem.killed < rankBlueList[i].killed)
                {
                    blueFistNumItem = rankBlueList[i];
                }
            }

            if (cur5V5BlueKilled > Singleton<TempNetData>.Instance.blueAllKills)
            {
                 Singleton<TempNetData>.Instance.blueAllKills = cur5V5BlueKilled;
            }
        }

        // The team of the local entity id decides which stored total the single team label shows.
        if (Utils.isBlue(Singleton<TempNetData>.Instance.entityId) && teamWinDifkillNum)
        {
            teamWinDifkillNum.text = Singleton<TempNetData>.Instance.blueAllKills.ToString();
        }

        if (Utils.isRed(Singleton<TempNetData>.Instance.entityId) && teamWinDifkillNum)
        {
            teamWinDifkillNum.text = Singleton<TempNetData>.Instance.redAllKills.ToString();
        }


        // Only ownKilledNum is checked here; enemyKilledNum is written without a check in the same
        // branch.
        if (Utils.isRed(Singleton<TempNetData>.Instance.entityId) && ownKilledNum)
        {
            ownKilledNum.text = Singleton<TempNetData>.Instance.redAllKills.ToString();
            enemyKilledNum.text = Singleton<TempNetData>.Instance.blueAllKills.ToString();   
        }

        if (Utils.isBlue(Singleton<TempNetData>.Instance.entityId) && ownKilledNum)
        {
            ownKilledNum.text = Singleton<TempNetData>.Instance.blueAllKills.ToString();
            enemyKilledNum.text = Singleton<TempNetData>.Instance.redAllKills.ToString();
        }

        if ((myKilledNum) && (meItem != null))
        {    
            myKilledNum.text = meItem.killed.ToString();

            // The activity kill label is capped at 10. Example: 14 kills shows 14 in myKilledNum
            // and 10 in killLabel.
            int activityMyKilled = 10;
            if (meItem.killed <= activityMyKilled)
            {
                 killLabel.text = meItem.killed.ToString();
            }
            else
            {
                 killLabel.text = activityMyKilled.ToString();
            }
        }

        // Layout depends on the totals just stored, so it must run after they are updated.
        calculateRank5V5PositionAndData(redFistNumItem, blueFistNumItem);
       
    }

   
    public int isAddAvtivityHeight()
    {
        // Returns -72 when the activity rows are hidden and 0 when they are shown. Example: a
        // background of 142 becomes 70 without activity.
        int activityAddHeight;

        if (!isActivityOpen)
        {
            activityAddHeight = activityHeight;
        }
        else
        {
            activityAddHeight = 0;
        }
        
        return activityAddHeight;
    }
    
    
    //计算位置
    public void calculateRank5V5PositionAndData(ScoreData redFistNumItem, ScoreData blueFistNumItem)
    {
        // All five references must be set, or nothing is laid out; line1 is used without a check.
        // Four cases follow on the team totals: no kills at all, red only, blue only, or both.
        // Each case with more rows moves the line and meNode further down and enlarges the
        // background. The activity rows always follow meNode. Example: meNode at -120 puts killObj
        // at -156 and winObj at -192.
        if (line && ownFistNumNode && enemyFistNumNode && meNode && rank5V5bg)
        {
            // With no kills, both top-killer rows and line1 are hidden.
            if (Singleton<TempNetData>.Instance.blueAllKills == 0 && Singleton<TempNetData>.Instance.redAllKills == 0)
            {
                line1.SetActive(false);
                rank5V5bg.height = 142 + isAddAvtivityHeight();
                line.transform.localPosition = new Vector3(line.transform.localPosition.x, -35, line.transform.localPosition.z);
                meNode.transform.localPosition = new Vector3(meNode.transform.localPosition.x, -53, meNode.transform.localPosition.z);
                killObj.transform.localPosition = meNode.transform.localPosition + offset;
                winObj.transform.localPosition = killObj.transform.localPosition + offset;
                if (ownFistNumNode)
                {
                    ownFistNumNode.SetActive(false);
                }
                if (enemyFistNumNode)
                {
                    enemyFistNumNode.SetActive(false);
                }


            }
            else if (Singleton<TempNetData>.Instance.blueAllKills == 0 && Singleton<TempNetData>.Instance.redAllKills > 0)
            {
                line1.SetActive(true);
                rank5V5bg.height = 177 + isAddAvtivityHeight();
                line.transform.localPosition = new Vector3(line.transform.localPosition.x, -70, line.transform.localPosition.z);
                meNode.transform.localPosition = new Vector3(meNode.transform.localPosition.x, -88, meNode.transform.localPosition.z);
                killObj.transform.localPosition = meNode.transform.localPosition + offset;
                winObj.transform.localPosition = killObj.transform.localPosition + offset;

                // Only red has kills. Red's top killer fills the row on the local player's side:
                // own if the local player is red, enemy otherwise. The single visible row is
                // placed at -52.
                if (Utils.isRed(Singleton<TempNetData>.Instance.entityId))
                {
                    ownFistNumNode.SetActive(true);
                    ownFistNumNode.transform.localPosition = new Vector3(ownFistNumNode.transform.localPosition.x, -52, ownFistNumNode.transform.localPosition.z);
                    enemyFistNumNode.SetActive(false);
                    setOwnItemNameKillNum(redFistNumItem);
                }
                else
                {
                    enemyFistNumNode.SetActive(true);
                    enemyFistNumNode.transform.localPosition = new Vector3(enemyFistNumNode.transform.localPosition.x, -52, enemyFistNumNode.transform.localPosition.z);
                    ownFistNumNode.SetActive(false);
                    setEnemyItemNameKillNum(redFistNumItem);
                }

            }
            else if (Singleton<TempNetData>.Instance.redAllKills == 0 && Singleton<TempNetData>.Instance.blueAllKills > 0)
            {
                line1.SetActive(true);
                rank5V5bg.height = 177 + isAddAvtivityHeight();
                line.transform.localPosition = new Vector3(line.transform.localPosition.x, -70, line.transform.localPosition.z);
                meNode.transform.localPosition = new Vector3(meNode.transform.localPosition.x, -88, meNode.transform.localPosition.z);
                killObj.transform.localPosition = meNode.transform.localPosition + offset;
                winObj.transform.localPosition = killObj.transform.localPosition + offset;
                // Mirrors the red-only case with blue's top killer.
                if (Utils.isBlue(Singleton<TempNetData>.Instance.entityId))
                {
                    ownFistNumNode.SetActive(true);
                    ownFistNumNode.transform.localPosition = new Vector3(ownFistNumNode.transform.localPosition.x, -52, ownFistNumNode.transform.localPosition.z);
                    enemyFistNumNode.SetActive(false);
                    setOwnItemNameKillNum(blueFistNumItem);
                }
                else
                {
                    enemyFistNumNode.SetActive(true);
                    enemyFistNumNode.transform.localPosition = new Vector3(enemyFistNumNode.transform.localPosition.x, -52, enemyFistNumNode.transform.localPosition.z);
                    ownFistNumNode.SetActive(false);
                    setEnemyItemNameKillNum(blueFistNumItem);
                }
            }
            else if (Singleton<TempNetData>.Instance.blueAllKills > 0 && Singleton<TempNetData>.Instance.redAllKills > 0)
            {
                line1.SetActive(true);
                rank5V5bg.height = 212 + isAddAvtivityHeight();
                line.transform.localPosition = new Vector3(line.transform.localPosition.x, -102, line.transform.localPosition.z);
                meNode.transform.localPosition = new Vector3(meNode.transform.localPosition.x, -120, meNode.transform.localPosition.z);
                killObj.transform.localPosition = meNode.transform.localPosition + offset;
                winObj.transform.localPosition = killObj.transform.localPosition + offset;
                ownFistNumNode.SetActive(true);
                ownFistNumNode.transform.localPosition = new Vector3(ownFistNumNode.transform.localPosition.x, -52, ownFistNumNode.transform.localPosition.z);
                enemyFistNumNode.SetActive(true);
                enemyFistNumNode.transform.localPosition = new Vector3(enemyFistNumNode.transform.localPosition.x, -84, enemyFistNumNode.transform.localPosition.z);

              
                // On equal top kills both MVP markers are hidden. The other branch shows one
                // marker on the side with more kills.
                if (redFistNumItem.killed == blueFistNumItem.killed)
                {
                    if (Utils.isRed(Singleton<TempNetData>.Instance.entityId))
                    {
                        setOwnItemNameKillNum(redFistNumItem);
                        setEnemyItemNameKillNum(blueFistNumItem);
                    }
                    else
                    {
                        setOwnItemNameKillNum(blueFistNumItem);
                        setEnemyItemNameKillNum(redFistNumItem);
                    }

                    if (ownFistMvp)
                    {
                        ownFistMvp.gameObject.SetActive(false);
                    }
                   
                    if(enemyFistMvp)
                    {
                       enemyFistMvp.gameObject.SetActive(false);
                    }

                }
                else
                {
                    if (Utils.isRed(Singleton<TempNetData>.Instance.entityId))
                    {
                        setOwnItemNameKillNum(redFistNumItem);
                        setEnemyItemNameKillNum(blueFistNumItem);
                        if (redFistNumItem.killed > blueFistNumItem.killed)
                        {
                            ownFistMvp.gameObject.SetActive(true);
                            enemyFistMvp.gameObject.SetActive(false);
                        }
                        else
                        {
                            ownFistMvp.gameObject.SetActive(false);
                            enemyFistMvp.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        setOwnItemNameKillNum(blueFistNumItem);
                        setEnemyItemNameKillNum(redFistNumItem);
                        // For a blue local player, own means blue, so the comparison is reversed.
                        if (redFistNumItem.killed < blueFistNumItem.killed)
                        {
                            ownFistMvp.gameObject.SetActive(true);
                            enemyFistMvp.gameObject.SetActive(false);
                        }
                        else
                        {
                            ownFistMvp.gameObject.SetActive(false);
                            enemyFistMvp.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    public void setOwnItemNameKillNum(ScoreData item)
    {
        // With zero kills the labels are left unchanged, keeping whatever they showed before.
        if (item.killed > 0)
        {
            ownFistNumName.text = item.name;
            ownFistNum.text = item.killed.ToString();
        }
    }

    public void setEnemyItemNameKillNum(ScoreData item)
    {
        if (item.killed > 0)
        {
            enemyFistNumName.text = item.name;
            enemyFistNum.text = item.killed.ToString();
        }
    }
    #endregion
    /// <summary>
    /// Gives read access to the local player's latest entry found by update5V5Online.
    /// </summary>
    public ScoreData MeItem { get { return meItem; } }

    /// <summary>
    /// Static, so every instance shares these values. Each Start call overwrites them.
    /// </summary>
    static Vector3 offset;
    static bool isActivityOpen;
}
