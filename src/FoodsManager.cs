using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The food of a match, by id: online as the server lists it, offline strewn over the arena
/// (OFFLINE_FOOD_NUMBER of it, a new one for each eaten) and dropped by fallen heroes. The local
/// hero eats a food it comes within EAT_DISTANCE of (experience food and chests give experience,
/// HP food gives HP), and an eaten food stays gone while the server still lists it. Offline, a
/// level gained opens the skill slot machine.
/// </summary>
public class FoodsManager : Singleton<FoodsManager>
{
    private const float EAT_DISTANCE = 1.5f;
    private const int OFFLINE_FOOD_NUMBER = 1000;
    private const int OFFLINE_FOOD_VALUE = 2;

    private Dictionary<int, GameObject> m_foods = new Dictionary<int, GameObject>();
    private HashSet<int> m_eaten = new HashSet<int>();
    /// <summary>Ids of the food put down on this device; the server's are not negative.</summary>
    private int m_nNextLocalId = -1;

    /// <summary>
    /// Offline: strews the arena with food, one in ten of it HP.
    /// </summary>
    public void createOfflineFoods()
    {
        reset();
        for (int i = 0; i < OFFLINE_FOOD_NUMBER; i++)
        {
            dropRandomFood(i % 10 == 0 ? EFoodType.HP : EFoodType.Exp);
        }
    }

    /// <summary>
    /// Puts a food of this match down at a point; deadExp marks the experience a fallen hero left.
    /// </summary>
    public void dropFood(EFoodType type, Vector3 position, float value, bool deadExp)
    {
        GameObject food = createFood(type);
        FoodsController controller = food.GetComponent<FoodsController>();
        controller.setValue(value);
        controller.setDeadExp(deadExp);
        food.transform.position = new Vector3(position.x, 1, position.z);
        m_foods[m_nNextLocalId--] = food;
    }

    private void dropRandomFood(EFoodType type)
    {
        Vector2 point = Singleton<GameValues>.Instance.randomPosition();
        dropFood(type, new Vector3(point.x, 1, point.y), OFFLINE_FOOD_VALUE, false);
    }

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
                FoodsController food = kv.Value.GetComponent<FoodsController>();
                eat(player, food);
                removeFood(kv.Key);
                if (kv.Key >= 0)
                {
                    m_eaten.Add(kv.Key);
                }
                else if (!Singleton<GameValues>.Instance.OnNet && !food.getIsDeadExp())
                {
                    dropRandomFood(food.type);
                }
            }
        }
        if (!Singleton<GameValues>.Instance.OnNet && Singleton<EnemyManager>.Instance.getIsShowSlotMachine())
        {
            Singleton<SkillManager>.Instance.showSkill();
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
                e.setHP(Mathf.Max(e.hp, Mathf.Min(e.hp + value, HPController.MAXHPINIT)));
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
