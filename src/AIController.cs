using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steers an AI opponent: it patrols between random points of the arena, pursues the nearest
/// target in view up to its attack distance, and runs from it once its HP is low. Its tier's
/// attributes come from AIManager's table.
/// </summary>
public class AIController : MonoBehaviour
{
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
        GameObject target = findTarget(position);
        Vector3 goal;
        if (target == null)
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
            return;
        }
        goal.y = position.y;
        if (goal != position)
        {
            transform.position = Vector3.MoveTowards(position, goal, m_data.speed * Time.deltaTime);
            transform.rotation = Quaternion.LookRotation(goal - position);
        }
    }

    private GameObject findTarget(Vector3 position)
    {
        GameObject nearest = null;
        float nearestDistance = m_data.viewDistance;
        List<GameObject> objs = Singleton<AIManager>.Instance.getAllObjs(transform);
        for (int i = 0; i < objs.Count; i++)
        {
            if (objs[i] == null || objs[i] == gameObject)
            {
                continue;
            }
            PlayerEvent other = objs[i].GetComponent<PlayerEvent>();
            float distance = Vector3.Distance(position, objs[i].transform.position);
            if ((other == null || !other.getIsDead()) && distance <= nearestDistance)
            {
                nearest = objs[i];
                nearestDistance = distance;
            }
        }
        return nearest;
    }
}
