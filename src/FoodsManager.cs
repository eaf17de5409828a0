using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The food of an online match as the server lists it, by id, and its eating: the local hero eats
/// a food it comes within EAT_DISTANCE of (experience food and chests give experience, HP food
/// gives HP), and an eaten food stays gone while the server still lists it.
/// </summary>
public class FoodsManager : Singleton<FoodsManager>
{
    private const float EAT_DISTANCE = 1.5f;

    private Dictionary<int, GameObject> m_foods = new Dictionary<int, GameObject>();
    private HashSet<int> m_eaten = new HashSet<int>();

    public void createObjects(List<SocketObjData> objs)
    {
        reset();
        onUpdateObjs(objs);
    }

    public void onUpdateObjs(List<SocketObjData> objs)
    {
        HashSet<int> listed = new HashSet<int>();
        foreach (SocketObjData obj in objs)
        {
            listed.Add(obj.id);
            if (m_eaten.Contains(obj.id))
            {
                continue;
            }
            GameObject food;
            if (!m_foods.TryGetValue(obj.id, out food) || food == null)
            {
                food = createFood((EFoodType)obj.type);
                m_foods[obj.id] = food;
            }
            food.transform.position = new Vector3(obj.x, 1, obj.y);
        }
        m_eaten.RemoveWhere(id => !listed.Contains(id));
        foreach (int id in new List<int>(m_foods.Keys))
        {
            if (!listed.Contains(id))
            {
                removeFood(id);
            }
        }
    }

    private GameObject createFood(EFoodType type)
    {
        ESkillType skillType = type == EFoodType.HP ? ESkillType.HP : type == EFoodType.Chest ? ESkillType.ChestObj : ESkillType.Exp;
        GameObject food = Singleton<ObjectPool>.Instance.GetObjectByType(skillType);
        FoodsController controller = food.GetComponent<FoodsController>();
        if (controller == null)
        {
            controller = food.AddComponent<FoodsController>();
        }
        controller.type = type;
        return food;
    }

    void Update()
    {
        GameObject player = Singleton<GameValues>.Instance.player;
        if (player == null)
        {
            return;
        }
        foreach (KeyValuePair<int, GameObject> kv in new List<KeyValuePair<int, GameObject>>(m_foods))
        {
            if (kv.Value != null && Vector3.Distance(player.transform.position, kv.Value.transform.position) <= EAT_DISTANCE)
            {
                eat(player, kv.Value.GetComponent<FoodsController>());
                m_eaten.Add(kv.Key);
                removeFood(kv.Key);
            }
        }
    }

    private void eat(GameObject player, FoodsController food)
    {
        int value = food.getValue() > 0 ? (int)food.getValue() : 1;
        if (food.type == EFoodType.HP)
        {
            PlayerEvent e = player.GetComponent<PlayerEvent>();
            if (e != null)
            {
                e.setHP(Mathf.Min(e.hp + value, HPController.MAXHPINIT));
            }
        }
        else
        {
            Singleton<LevelManager>.Instance.addExp(value);
        }
    }

    /// <summary>
    /// Takes a food off the map.
    /// </summary>
    public void removeFood(EFoodType type, GameObject food)
    {
        foreach (KeyValuePair<int, GameObject> kv in m_foods)
        {
            if (kv.Value == food)
            {
                m_foods.Remove(kv.Key);
                break;
            }
        }
        Singleton<ObjectPool>.Instance.ReleaseObject(food);
    }

    private void removeFood(int id)
    {
        GameObject food = m_foods[id];
        m_foods.Remove(id);
        if (food != null)
        {
            Singleton<ObjectPool>.Instance.ReleaseObject(food);
        }
    }

    /// <summary>
    /// Clears the map of food.
    /// </summary>
    public void reset()
    {
        foreach (GameObject food in m_foods.Values)
        {
            if (food != null)
            {
                Singleton<ObjectPool>.Instance.ReleaseObject(food);
            }
        }
        m_foods.Clear();
        m_eaten.Clear();
    }
}
