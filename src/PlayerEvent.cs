using UnityEngine;

/// <summary>
/// The state of one hero's body: who drives it, its skin, name, HP, defence, kills and scale. The
/// body's name is the hero's name; the skin is its child "pp", and the labels over its head are
/// its children "name" and "kill" where the body has them.
/// </summary>
public class PlayerEvent : MonoBehaviour
{
    /// <summary>
    /// Experience a fallen hero leaves where it fell.
    /// </summary>
    public const int DEAD_EXP = 5;

    public EPlayerType playerType;
    public int skinId;
    public int hp;
    public float defence;
    public int killCount;
    /// <summary>
    /// Set when the body was made again by a revive.
    /// </summary>
    public bool isRelieve;

    private bool m_bDead;

    /// <summary>
    /// Readies a body, new or reused, for a hero that starts out alive.
    /// </summary>
    public void initBody()
    {
        hp = HPController.MAXHPINIT;
        m_bDead = false;
        isRelieve = false;
        killCount = 0;
        setPlayerScale(1f);
        RefreshKillCount();
    }

    /// <summary>
    /// Makes sure the body wears its skin: a body without its "pp" child gets the skin of skinId.
    /// </summary>
    public void checkOfEmagLogic()
    {
        if (transform.Find("pp") != null)
        {
            return;
        }
        GameObject skin = Singleton<ObjectPool>.Instance.GetObjectByName(GzDebug.getSkinPath(skinId));
        if (skin != null)
        {
            skin.transform.parent = transform;
            skin.transform.localPosition = new Vector3(0, -0.49f, 0);
            skin.name = "pp";
        }
    }

    public void setHP(int value)
    {
        hp = value;
        m_bDead = hp <= 0;
    }

    /// <summary>
    /// A hit of the match played on this device: defence takes its share of the damage. At no HP
    /// left the hero falls: the attacker counts the kill (told by the kill broadcast), a fallen AI
    /// leaves its experience and is replaced, and the player's fall is its death in the match.
    /// </summary>
    public void hurt(int damage, PlayerEvent attacker)
    {
        if (m_bDead)
        {
            return;
        }
        setHP(hp - Mathf.Max(1, Mathf.RoundToInt(damage * (1 - defence))));
        if (!m_bDead)
        {
            return;
        }
        if (attacker != null)
        {
            attacker.killCount++;
            attacker.RefreshKillCount();
            if (Broadcast.instance != null)
            {
                Broadcast.instance.AddMessage(attacker, this);
            }
        }
        if (playerType == EPlayerType.eAI)
        {
            Singleton<FoodsManager>.Instance.dropFood(EFoodType.Exp, transform.position, DEAD_EXP, true);
            Singleton<AIManager>.Instance.destoryAI(gameObject);
        }
        else
        {
            Singleton<EnemyManager>.Instance.playPlayerDead();
        }
        Singleton<RankManager>.Instance.onUpdate();
    }

    public bool getIsDead()
    {
        return m_bDead;
    }

    public void setName(string heroName)
    {
        gameObject.name = heroName;
        setLabel("name", heroName);
    }

    public void RefreshKillCount()
    {
        setLabel("kill", killCount.ToString());
    }

    /// <summary>
    /// The title shown beside the name in the kill broadcast: the hero's kills.
    /// </summary>
    public string getTitle()
    {
        return killCount.ToString();
    }

    public void setPlayerScale(float scale)
    {
        transform.localScale = Vector3.one * scale;
    }

    private void setLabel(string child, string text)
    {
        Transform t = transform.Find(child);
        UILabel label = t == null ? null : t.GetComponent<UILabel>();
        if (label != null)
        {
            label.text = text;
        }
    }
}
