/*
 * A pickup that holds an amount and whether it dropped on death. Offline, touching a Wall or Walls
 * collider makes FoodsManager remove it; online the contact is ignored. BlankData holds four axis
 * bounds.
 */
using UnityEngine;
using LitJson;

public class FoodsController : MonoBehaviour
{
	public EFoodType type;

	[Header("经验值 血值")]
	[SerializeField]
	private float value;

	[SerializeField]
	[Header("是否是死亡爆出的经验")]
	private bool isDeadExp;

    public FoodsController()
    {
    }

    void OnTriggerEnter(Collider other)
    {
		if (other.CompareTag("Wall") || other.CompareTag("Walls"))
        {
            if (!Singleton<GameValues>.Instance.OnNet)
            {
				Singleton<FoodsManager>.Instance.removeFood(type, gameObject);
            }
        }
    }

	public void setValue(float _value)
	{
		value = _value;
	}

	public float getValue()
	{
		return value;
	}

	public void setDeadExp(bool _deadExp)
	{
		isDeadExp = _deadExp;
	}

	public bool getIsDeadExp()
	{
		return isDeadExp;
	}
}

public class BlankData
{
    public float minx;
    public float maxx;
    public float miny;
    public float maxy;
}
