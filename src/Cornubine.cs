/*
 * Drives rows of NGUI light sprites and timed blinking effects on them. GzLightLine spawns one
 * item per position along a direction from a shared prefab. It also passes show, hide and change
 * calls on to each of its items. GzLightManager holds the lines, a frame timer and a selected
 * effect, and calls those same methods on every line whenever the timer passes the active
 * interval. Both classes also act on public bools checked in Update, so setting one in the
 * inspector runs its action once on the next frame. GzLightManager.instance must be set before any
 * line builds its items, because initGO reads the prefab and the spacing from it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GzLightLine : MonoBehaviour
{
	public const int DT_DOWN = 0;//下往上
	public const int DT_UP = 1;//上往下
	public const int DT_LEFT = 2;//左往右
	public const int DT_RIGHT = 3;//右往左

	/// <summary>
	/// Type handed to the first item; item i receives this value plus i through showType.
	/// </summary>
	public int line_start_light_type;//开始灯泡类型
	public int len;//长度
	public GameObject path;
	public DICT_TYPE dict;
	public List<GzLightItem> allItem = new List<GzLightItem>();
	public bool run;
	public bool destroyAll;
	public void setInit(int _startLightType,DICT_TYPE _dict,int _len)
	{
		len=_len;
		line_start_light_type = _startLightType;
		dict = _dict;
	}

	/// <summary>
	/// Returns the start type when len is even and the other of 0 or 1 when len is odd, which for a
	/// start of 0 or 1 is the parity of start plus len; for example, start 0 with len 3 gives 1,
	/// and with len 4 gives 0.
	/// </summary>
	public int getLineEndLightType()
	{
		if(len%2==0)
		{
			return line_start_light_type;
		}
		return (line_start_light_type+1)%2;
	}

	// Update is called once per frame
	void Update () 
	{
		// Each flag is cleared before its action runs, so one set of the flag triggers exactly one
		// call.
		if(run)
		{
			run = false;
			runLogic();
		}
		if(destroyAll)
		{
			destroyAll = false;
			destroyAllLogic();
		}
	}

	/**
	 * 删除所有
	 * */
	public void destroyAllLogic()
	{
		for(int i=0;i<allItem.Count;i++)
		{
			// Entries whose object was already destroyed compare equal to null under Unity's
			// object equality and are skipped; the list is emptied afterwards in every case.
			if(allItem[i]==null)
				continue;
			Object.Destroy(allItem[i].gameObject);
		}

		allItem.Clear();
	}


	public void runLogic()
	{
		Debug.LogError("赋初值"+line_start_light_type+":"+dict+":"+len);
		// Reassigns the current field values to themselves, so whatever was configured on the
		// component drives the build that follows.
		setInit(line_start_light_type,dict,len);
		initGO();
	}

	/*
	 * 生成物体
	 * */
	public void initGO()
	{
		// Items are appended without clearing allItem, so running this twice without
		// destroyAllLogic in between leaves two overlapping sets.
		GameObject go = null;
		Vector3 v;
		v  = new Vector3();
		Debug.Log("要生成"+len+"个");

		for(int i=0;i<len;i++)
		{
			// Each item is a child of path, cloned from the manager's YelloGO prefab.
			go = NGUITools.AddChild(path,GzLightManager.instance.YelloGO.gameObject);
			// v is rebuilt on each pass, so the offset is absolute rather than accumulated: the
			// first item sits at the local origin and each later one is itemWidth further along
			// the chosen axis; with itemWidth 36 and DT_LEFT, item 2 lands at x = -72.
			v = new Vector3();
			GzLightItem it = go.GetComponent<GzLightItem>();
			switch(dict)
			{
			case DICT_TYPE.DT_RIGHT:
				v.x+=GzLightManager.instance.itemWidth*i;
				break;
			case DICT_TYPE.DT_LEFT:
				v.x-=GzLightManager.instance.itemWidth*i;
				break;
			case DICT_TYPE.DT_UP:
				v.y+=GzLightManager.instance.itemWidth*i;
				break;
			case DICT_TYPE.DT_DOWN:
				v.y-=GzLightManager.instance.itemWidth*i;
				break;
			}
			Debug.Log("第"+i+"个坐标是"+v.ToString());
			go.transform.localPosition = v;
			it.showType(line_start_light_type+i);
			allItem.Add(it);
		}
	}
	
	/**
	 * 变化
	 * */
	public void change()
	{
		for(int i=0;i<allItem.Count;i++)
		{
			allItem[i].change();
		}
	}
	
	public void changeShow()
	{
		for(int i=0;i<allItem.Count;i++)
		{
			allItem[i].changeShow();
		}
	}
	
	
	/**
	 * 全部显示为黄点
	 * */
	public void showYellow()
	{
		for(int i=0;i<allItem.Count;i++)
		{
			allItem[i].showYellow();
		}
	}
	/**
	 * 全部显示为紫点
	 * */
	public void showPurple()
	{
		for(int i=0;i<allItem.Count;i++)
		{
			allItem[i].showPurple();
		}
	}
	
	/**
	 * 显示剩余的一端，另一端不显示
	 * */
	public void showAll()
	{
		for(int i=0;i<allItem.Count;i++)
		{
			allItem[i].showAll();
		}
	}

	public void hideAll()
	{
		for(int i=0;i<allItem.Count;i++)
		{
			allItem[i].hideAll();
		}
	}

	/**
	 * 刷新所有可以亮的灯
	 * */
	public void refreshAllLight()
	{
		for(int i=0;i<allItem.Count;i++)
		{
			// Only items whose lightType is purple are refreshed; yellow ones are left as they
			// are.
			if(allItem[i].lightType == GzLightManager.LightType_PURPLE)
			{
				allItem[i].refresh();
			}
		}
	}
}

public class GzLightManager : MonoBehaviour
{
	public const string SP_YELLO = "light";
	public const string SP_PURPLE= "purseLight";
	public const string SP_BLUE = "蓝灯泡";

	/// <summary>
	/// Light states; the two negative values are not sprite types but the hidden and shown states
	/// that effect 4 toggles through effect4_cur_show_type.
	/// </summary>
	public const int LightType_YELLOW=0;
	public const int LightType_PURPLE=1;
	public const int LightType_ALL_HIDE = -1;
	public const int LightType_ALL_SHOW = -2;

	public const int MAX_LIGHT_TYPE = 2;//最大数量
	/// <summary>
	/// Bounds for effect2_speed, which is an interval in seconds compared against curTimer. The add
	/// methods cap it at MIN_SPEED (1) and the sub methods floor it at MAX_SPEED (0.01), so a
	/// larger value means slower changes.
	/// </summary>
	public const float MIN_SPEED = 1f;
	public const float MAX_SPEED = 0.01f;
	public static GzLightManager instance;


	public int itemWidth = 36;
	public List<GzLightLine> allLine = new List<GzLightLine>();
 	public GzLightItem YelloGO;
 	public GzLightItem PURPLEGO;

	public GameObject target;

	public int effectType;//效果类型
	public float effect1_max_time = 0.5f;
	public float effect2_speed=0.5f;
	public float effect2_change_speed=0.1f;
	
	public bool runEffect;
	public float curTimer;
	public bool effect2_addSpeed;
	public bool effect2_addHalfSpeed;
	public bool effect2_subSpeed;
	public bool effect2_subHalfSpeed;
	public bool effect3_add;
	public bool effect3_sub;
	public bool effect3_stop;
	public int effect4_change_show_type;
	public int effect4_cur_show_type;

	public bool effect4_move;


	public bool showReward;
	public bool hideReward;

	public List<GameObject> rewardList = new List<GameObject>();

	/// <summary>
	/// Static sprite names shared by every manager; setLightType switches the second one between
	/// the purple and blue names.
	/// </summary>
	public static string Cur_Light_Type1=SP_YELLO;
	public static string Cur_Light_Type2=SP_PURPLE;

	void OnEnable()
	{
		// instance is set in both OnEnable and Start, so the most recently enabled manager is the
		// one the lines read from.
		instance = this;
	}

	public void setLightType(bool isDouble)
	{
		if(isDouble)
		{
			Cur_Light_Type2 = SP_BLUE;
		}else
		{
			Cur_Light_Type2 = SP_PURPLE;
		}
		// Afterwards every line refreshes only its purple items.
		refreshAllLight();
	}

	// Use this for initialization
	void Start () 
	{
		instance = this;
	}

	/*
	 * 刷新所有灯的状态
	 * */
	public void refreshAllLight()
	{
		for(int i =0;i<allLine.Count;i++)
		{
			allLine[i].refreshAllLight();
		}
	}
	
	/*
	 * 变化
	 * */
	public void change()
	{
		for (int i = 0; i < allLine.Count; i++) {
			allLine[i].change();
		}
	}
	
	void Update () 
	{
		// curTimer advances only while runEffect is set; the effect methods reset it to zero
		// whenever they fire, so it measures the time since the last change.
		if(runEffect)
		{
			UpdateLogic();
		}
		if(showReward)
		{
			showReward = false;
			showRewardList();
		}
		if(hideReward)
		{
			hideReward = false;
			hideAllRewardList();
		}
	}
	
	public void runEffectLogic()
	{
		// Any effectType outside 1 to 4 leaves the timer counting with nothing happening.
		switch(effectType)
		{
		case 1:
			runEffectLogic1();
			break;
		case 2:
			runEffectLogic2();
			break;
		case 3:
			runEffectLogic3();
			break;
		case 4:
			runEffectLogic4();
			break;
		}
	}

	public void runEffectLogic1()
	{
		if(curTimer>=effect1_max_time)
		{
			curTimer = 0;
			change();
		}
	}
	
	public void UpdateLogic()
	{
		curTimer +=Time.deltaTime;
		runEffectLogic();
	}
	
	/*
	 * 增加速度
	 * */
	public void addSpeedLogic()
	{
		effect2_speed += effect2_change_speed;
		
		if(effect2_speed >= MIN_SPEED)
		{
			effect2_speed = MIN_SPEED;
		}
	}

	public void addHalfSpeedLogic()
	{
		// Multiplies the interval by 1.5; for example, 0.5 becomes 0.75, and 0.8 becomes 1.2 and
		// is capped to 1.
		effect2_speed += effect2_speed/2;
		
		if(effect2_speed >= MIN_SPEED)
		{
			effect2_speed = MIN_SPEED;
		}
	}
	
	/*
	 * 增加速度
	 * */
	public void subSpeedLogic()
	{
		effect2_speed -= effect2_change_speed;
		
		if(effect2_speed < MAX_SPEED)
		{
			effect2_speed = MAX_SPEED;
		}
	}

	public void subHalfSpeedLogic()
	{
		// Halves the interval; for example, 0.015 becomes 0.0075 and is raised back to 0.01.
		effect2_speed -= effect2_speed/2;
		
		if(effect2_speed < MAX_SPEED)
		{
			effect2_speed = MAX_SPEED;
		}
	}

	public void runEffectLogic2()
	{
		// Pending requests are consumed in a fixed order within one frame: add, add half, sub, sub
		// half. Setting several at once applies all of them in that order.
		if(effect2_addSpeed)
		{
			effect2_addSpeed = false;
			addSpeedLogic();
		}
		
		if(effect2_addHalfSpeed)
		{
			effect2_addHalfSpeed = false;
			addHalfSpeedLogic();
		}
		
		if(effect2_subSpeed)
		{
			effect2_subSpeed = false;
			subSpeedLogic();
		}
		
		if(effect2_subHalfSpeed)
		{
			effect2_subHalfSpeed = false;
			subHalfSpeedLogic();
		}

		// A zero interval stops changes here; without this check, curTimer would always be at
		// least zero and change() would run every frame.
		if(effect2_speed == 0)
		{
			return;
		}

		if(curTimer >= effect2_speed)
		{
			curTimer = 0;
			change();
		}

	}
	
	public void runEffectLogic3()
	{
		// While effect3_stop is set nothing here runs, not even pending add or sub requests, but
		// curTimer keeps growing, so the first tick after clearing it fires at once.
		if(effect3_stop)
			return ;
		if(effect3_add)
		{
			effect3_add = false;
			runEffect3Add();
		}
		if(effect3_sub)
		{
			effect3_sub = false;
			runEffect3Sub();
		}
		// Effect 3 reuses effect2_speed as its interval.
		if(curTimer >= effect2_speed)
		{
			curTimer = 0;
			change();
		}
	}
	
	public void runEffect3Add()
	{
		StartCoroutine(effect3Add());
	}

	public void runEffect3Sub()
	{
		StartCoroutine(effect3sub());
	}
	
	IEnumerator effect3Add()
	{
		// Five steps half a second apart, each adding effect2_change_speed; with the default 0.1,
		// an interval of 0.5 reaches 1 after 2.5 seconds. Starting it again while one is running
		// stacks the steps.
		yield return new WaitForSeconds(0.5f);
		addSpeedLogic();
		
			yield return new WaitForSeconds(0.5f);
		addSpeedLogic();
		yield return new WaitForSeconds(0.5f);
		addSpeedLogic();
		yield return new WaitForSeconds(0.5f);
		addSpeedLogic();
		yield return new WaitForSeconds(0.5f);
		addSpeedLogic();
		yield return 0;
	}
	
	IEnumerator effect3sub()
	{
		// Resets the interval to 0.5 first. Four steps 0.1 seconds apart then subtract
		// effect2_change_speed, and a last step halves it; with the default 0.1 that gives 0.4,
		// 0.3, 0.2, 0.1 and then 0.05.
		effect2_speed = 0.5f;
		yield return new WaitForSeconds(0.1f);
		subSpeedLogic();
		
		yield return new WaitForSeconds(0.1f);
		subSpeedLogic();

		yield return new WaitForSeconds(0.1f);
		subSpeedLogic();
		
		yield return new WaitForSeconds(0.1f);
		subSpeedLogic();
		
		yield return new WaitForSeconds(0.1f);
		subHalfSpeedLogic();
		yield return 0;
	}


	public void runEffectLogic4()
	{
		if(curTimer >= effect2_speed)
		{
			curTimer = 0;
			if(effect4_move)
			{
				change();
			}
			// Each mode alternates two states on successive ticks: mode 1 between hideAll and
			// showAll, mode 2 between purple and yellow, mode 3 between yellow and hidden, and
			// mode 4 between purple and hidden. After hiding, change() runs a second time in the
			// same tick when effect4_move is set. Any other mode only applies the optional
			// change().
			switch(effect4_change_show_type)
			{
			case 1:
				if(effect4_cur_show_type == LightType_ALL_HIDE)
				{
					effect4_cur_show_type = LightType_ALL_SHOW;
					hideAll();

					if(effect4_move)
					{
						change();
					}
				}else
				{
					effect4_cur_show_type = LightType_ALL_HIDE;
					showAll();
				}
				break;
			case 2:
				if(effect4_cur_show_type == LightType_YELLOW)
				{
					effect4_cur_show_type = LightType_PURPLE;
					showPurple();
				}else
				{
					effect4_cur_show_type = LightType_YELLOW;
					showYellow();
				}
				break;
			case 3:
				if(effect4_cur_show_type == LightType_YELLOW)
				{
				effect4_cur_show_type = LightType_ALL_HIDE;
				hideAll();
					if(effect4_move)
					{
						change();
					}
				}else
				{
					showYellow();
					effect4_cur_show_type = LightType_YELLOW;
				}
				break;
			case 4:
				if(effect4_cur_show_type == LightType_PURPLE)
				{
				effect4_cur_show_type = LightType_ALL_HIDE;
				hideAll();
					if(effect4_move)
					{
						change();
					}
				}else
				{
					showPurple();
					effect4_cur_show_type = LightType_PURPLE;
				}
				break;
			}
		}


	}

	/**
	 * 变化
	 * */
	public void changeShow()
	{
		for(int i=0;i<allLine.Count;i++)
		{
			allLine[i].changeShow();
		}
	}
	
	
	/**
	 * 全部显示为黄点
	 * */
	public void showYellow()
	{
		for(int i=0;i<allLine.Count;i++)
		{
			allLine[i].showYellow();
		}
	}
	/**
	 * 全部显示为紫点
	 * */
	public void showPurple()
	{
		for(int i=0;i<allLine.Count;i++)
		{
			allLine[i].showPurple();
		}
	}
	
	/**
	 * 显示剩余的一端，另一端不显示
	 * */
	public void showAll()
	{
		for(int i=0;i<allLine.Count;i++)
		{
			allLine[i].showAll();
		}
	}

	public void hideAll()
	{
		for(int i=0;i<allLine.Count;i++)
		{
			allLine[i].hideAll();
		}
	}

	public void runEffectOfFlash()
	{
		// Flashes in mode 1 every 0.3 seconds while the rewards appear one by one. After 3 seconds
		// the coroutine shows everything and switches to effect 1. Ticks only happen while
		// runEffect is set.
		effectType = 4;
		effect4_change_show_type = 1;
		effect2_speed = 0.3f;
		StartCoroutine(effectOfFlashLogic());

		showRewardList();
	}

	IEnumerator effectOfFlashLogic()
	{
		yield return new WaitForSeconds(3);
		showAll();
		effectType = 1;
		yield return 0;
	}

	public void runEffectAddSpeed()
	{
		hideAllRewardList();
		effectType = 3;
		// effect3sub shortens the interval from 0.5 toward 0.05, which speeds the changes up.
		StartCoroutine(effect3sub());
	}
	
	public void runEffectReset()
	{
		showAll();
		effectType = 3;
		// effect3Add lengthens the interval from its current value toward 1, which slows the
		// changes.
		StartCoroutine(effect3Add());
	}



	public void showRewardList()
	{
		StartCoroutine(showRewardEffect());
	}

	IEnumerator showRewardEffect()
	{
		// The first reward appears after half a second and each next one half a second later.
		// hideAllRewardList does not stop this coroutine, so rewards can reappear after a hide
		// while it is still running.
		for(int i=0;i<rewardList.Count;i++)
		{
			yield return new WaitForSeconds(0.5f);
			rewardList[i].SetActive(true);
		}
	}

	public void hideAllRewardList()
	{
		for(int i=0;i<rewardList.Count;i++)
		{
			rewardList[i].SetActive(false);
		} 
	}
}
