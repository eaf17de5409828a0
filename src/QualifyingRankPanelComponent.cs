using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scoreboard of a ranked team match: both teams' kills and the local player's, from the cached
/// red and blue score lists.
/// </summary>
public class QualifyingRankPanelComponent : MonoBehaviour
{
    [Tooltip("本队击杀")]
    [SerializeField]
    private UILabel _ownKilledNum;

    [Tooltip("敌队击杀")]
    [SerializeField]
    private UILabel _enemyKilledNum;

    [Tooltip("自己击杀")]
    [SerializeField]
    private UILabel _myKilledNum;

    private ScoreData _meItem = new ScoreData();

    /// <summary>The local player's entry; an empty one until the lists hold it.</summary>
    public ScoreData MeItem { get { return _meItem; } }

    /// <summary>
    /// The team totals kept in TempNetData only rise, as on the 5v5 board, since the battle's reward
    /// reads them; the settlement reads the player's side of them, the player's kills and team.
    /// </summary>
    public void Refresh()
    {
        List<ScoreData> redList = Singleton<NetDataCache>.Instance.getRank5V5RedList();
        List<ScoreData> blueList = Singleton<NetDataCache>.Instance.getRank5V5BlueList();
        int red = sumKills(redList);
        int blue = sumKills(blueList);
        TempNetData data = Singleton<TempNetData>.Instance;
        if (red > data.redAllKills)
        {
            data.redAllKills = red;
        }
        if (blue > data.blueAllKills)
        {
            data.blueAllKills = blue;
        }
        bool isRed = Utils.isRed(data.entityId);
        data.myAllKills = isRed ? data.redAllKills : data.blueAllKills;
        data.enemyAllKills = isRed ? data.blueAllKills : data.redAllKills;
        data.myKill = _meItem.killed;
        data.myScoreData = new List<ScoreData>(isRed ? redList : blueList);
        _ownKilledNum.text = data.myAllKills.ToString();
        _enemyKilledNum.text = data.enemyAllKills.ToString();
        _myKilledNum.text = data.myKill.ToString();
    }

    public void removeView()
    {
        Destroy(gameObject);
    }

    private int sumKills(List<ScoreData> list)
    {
        int sum = 0;
        foreach (ScoreData data in list)
        {
            sum += data.killed;
            if (data.eid == Singleton<TempNetData>.Instance.entityId)
            {
                _meItem = data;
            }
        }
        return sum;
    }
}
