using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steers an AI opponent: it patrols between random points of the arena (the high tier hunts the
/// player instead), pursues the nearest target in view up to its attack distance and shoots it
/// there, and runs from it once its HP is low. Its tier's attributes come from AIManager's table.
/// </summary>
public class AIController : MonoBehaviour
{
    /// <summary>Damage of one shot, and the seconds between shots.</summary>
    public const int DAMAGE = 10;
    public const float ATTACK_INTERVAL = 1f;

    private float m_fNextAttack;
    private AIAttributeData m_data = new AIAttributeData();
    private Vector3 m_patrolPoint;
    private bool m_bHasPatrolPoint;

    public void setType(EAIType type)
    {
        AIAttributeData data;
        if (Singleton<AIManager>.Instance.m_AIAttriList.TryGetValue((int)type, out data))
        {
            m_data = data;
        }
    }

    void Update()
    {
        PlayerEvent me = GetComponent<PlayerEvent>();
        if (me != null && me.getIsDead())
        {
            return;
        }
        Vector3 position = transform.position;
        GameObject target = findTarget(transform, m_data.viewDistance, Vector3.zero);
        Vector3 goal;
        GameObject player = Singleton<GameValues>.Instance.player;
        if (target == null && m_data.type == (int)EAIType.Heigh && player != null)
        {
            goal = player.transform.position;
        }
        else if (target == null)
        {
            if (!m_bHasPatrolPoint || Vector3.Distance(position, m_patrolPoint) < 1f)
            {
                Vector2 point = Singleton<GameValues>.Instance.randomPosition();
                m_patrolPoint = new Vector3(point.x, position.y, point.y);
                m_bHasPatrolPoint = true;
            }
            goal = m_patrolPoint;
        }
        else if (me != null && me.hp <= m_data.escapeHP)
        {
            goal = position + (position - target.transform.position);
        }
        else if (Vector3.Distance(position, target.transform.position) > m_data.attackDistance)
        {
            goal = target.transform.position;
        }
        else
        {
            shoot(target, position);
            return;
        }
        goal.y = position.y;
        if (goal != position)
        {
            transform.position = Vector3.MoveTowards(position, goal, m_data.speed * Time.deltaTime);
            transform.rotation = Quaternion.LookRotation(goal - position);
        }
    }

    private void shoot(GameObject target, Vector3 position)
    {
        Vector3 aim = target.transform.position - position;
        aim.y = 0;
        if (aim != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(aim);
        }
        PlayerEvent other = target.GetComponent<PlayerEvent>();
        if (other != null && Time.time >= m_fNextAttack)
        {
            m_fNextAttack = Time.time + ATTACK_INTERVAL;
            other.hurt(DAMAGE, GetComponent<PlayerEvent>());
        }
    }

    /// <summary>
    /// The nearest object within reach of the hero at self, alive if it is a hero. With an aim (the
    /// player's arrow stick), only a hero within PlayerController.AIM_ANGLE of it, measured on the
    /// floor.
    /// </summary>
    public static GameObject findTarget(Transform self, float reach, Vector3 aim)
    {
        GameObject nearest = null;
        List<GameObject> objs = Singleton<AIManager>.Instance.getAllObjs(self);
        for (int i = 0; i < objs.Count; i++)
        {
            if (objs[i] == null || objs[i] == self.gameObject)
            {
                continue;
            }
            PlayerEvent other = objs[i].GetComponent<PlayerEvent>();
            Vector3 offset = objs[i].transform.position - self.position;
            if (aim != Vector3.zero)
            {
                offset.y = 0;
            }
            bool alive = other == null ? aim == Vector3.zero : !other.getIsDead();
            if (alive && offset.magnitude <= reach && (aim == Vector3.zero || Vector3.Angle(aim, offset) <= PlayerController.AIM_ANGLE))
            {
                nearest = objs[i];
                reach = offset.magnitude;
            }
        }
        return nearest;
    }
}
