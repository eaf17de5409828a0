/*
 * Hands out new instances of prefabs, keeping the loaded template for each prefab name in a
 * dictionary so Resources.Load runs once per name. GetObjectByType sends the pickup types (Exp,
 * HP, their 2 variants, SkillObj and ChestObj) to handleExpAndHp, which clones templates held by
 * GameValues, and sends Change_Radial to GetObjectByName with the path from SkillManager's skill
 * table; any other type yields null. Every request instantiates a fresh copy at the origin and
 * activates it, and ReleaseObject destroys the object rather than returning it. Cache access is
 * serialized by a static lock that all instances share.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : Singleton<ObjectPool>
{
	/// <summary>
	/// Maps a resource path or enum name to the loaded template, not to live instances; entries
	/// stay until clear() is called.
	/// </summary>
	Dictionary<string, Object> m_NameObjectList = new Dictionary<string, Object>();
	
	static object _lock = new object();

	static bool show_log = false;


	public GameObject GetObjectByType(ESkillType type)
	{
		GameObject ret = null;
		if(type == ESkillType.Exp || type == ESkillType.HP || type == ESkillType.Exp2 || type == ESkillType.HP2|| type== ESkillType.SkillObj || type== ESkillType.ChestObj)
		{
			ret = handleExpAndHp(type);
		}
		else if(type == ESkillType.Change_Radial)
		{
			// The skill table is indexed by the enum's integer value, so its order must match
			// ESkillType.
			string path = Singleton<SkillManager>.Instance.m_SkillList[(int)type].path;
			ret = GetObjectByName(path);
		}
		if(ret != null)
		{
			ret.SetActive(true);
		}
		return ret;
	}
	
	GameObject createGameObject(Object obj)
	{
		if(obj==null)Debug.LogError("生成物体时 原物体为空");
		return Object.Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
	}

	GameObject handleExpAndHp(ESkillType type)
	{
		GameObject ret = null;
		// The cache is looked up by the enum's name, but this method never adds to it; on a miss
		// it clones the matching GameValues template instead.
		string key = type.ToString();
		lock(_lock)
		{
			if(m_NameObjectList.ContainsKey(key))
			{
				ret = createGameObject(m_NameObjectList[key]);
			}
			else
			{
				if(type == ESkillType.HP)
				{
					ret = getHpObj();
				}
				else if(type == ESkillType.HP2)
				{
					ret = getHp2Obj();
				}
				else if(type == ESkillType.Exp )
				{
					ret = getExpObj();
				}
				else if(type == ESkillType.Exp2 )
				{
					ret = getExp2Obj();
				}
				else if(type == ESkillType.SkillObj )
				{
					ret = getSkillObj();
				}
                else if (type == ESkillType.ChestObj)
                {
                    ret = getChestObj();
                }

			}
		}
		return ret;
	}

	GameObject getExpObj()
	{
		return Object.Instantiate(Singleton<GameValues>.Instance.ExpObj, Vector3.zero, Quaternion.identity) as GameObject;
	}

	GameObject getHpObj()
	{
		return Object.Instantiate(Singleton<GameValues>.Instance.HPObj, Vector3.zero, Quaternion.identity) as GameObject;
	}

	GameObject getExp2Obj()
	{
		return Object.Instantiate(Singleton<GameValues>.Instance.Exp2Obj, Vector3.zero, Quaternion.identity) as GameObject;
	}

	GameObject getHp2Obj()
	{
		return Object.Instantiate(Singleton<GameValues>.Instance.HP2Obj, Vector3.zero, Quaternion.identity) as GameObject;
	}
	GameObject getSkillObj()
	{
		return Object.Instantiate(Singleton<GameValues>.Instance.SkillObj, Vector3.zero, Quaternion.identity) as GameObject;
	}
	GameObject getChestObj()
	{
		return Object.Instantiate(Singleton<GameValues>.Instance.ChestObj, Vector3.zero, Quaternion.identity) as GameObject;
	}
    Object getObjByName(string name)
	{
		Object ret = Resources.Load(name);
		return ret;
	}
	public GameObject GetObjectByName(string name)
	{
		GameObject ret = null;
		
		lock(_lock)
		{
		if(show_log)Debugger.Log("*&&&* "+" getobjectbyname name "+name);
		if(m_NameObjectList.ContainsKey(name))
		{
			// Ticks are 100 ns each, so dividing by 10 gives microseconds: 15000 ticks become 1500
			// µs.
			long internal_start_time = System.DateTime.Now.Ticks/10;
			ret = createGameObject(m_NameObjectList[name]);
			long internal_end_time = System.DateTime.Now.Ticks/10;
			if(show_log)Debugger.Log("load cache Use time  = "+(internal_end_time - internal_start_time));
		}
		else
		{
			if(show_log)Debugger.Log("*&&&* "+" getobjectbyname name "+name+" not found and create ");
			long start_time = System.DateTime.Now.Ticks/10;
		


			Object obj = getObjByName (name);
			long internal_time = System.DateTime.Now.Ticks/10;
			ret = createGameObject(obj);
			long end_time = System.DateTime.Now.Ticks/10;
			if(show_log)Debugger.Log("load file getObjByName Use time  = "+(internal_time - start_time)+" createGameObject use time = "+(end_time-internal_time));
			// The template is cached after its first load, so later calls for this name skip
			// Resources.Load and only clone.
			m_NameObjectList.Add(name, obj );
		}

		}
		if(ret != null)
		{
			ret.SetActive(true);
		}
		else
		{
			Debug.LogError("生成 "+name+" prefab 时未能成功生成 prefab不存在");
		}
		return ret;
	}
	
	public bool ReleaseObject(GameObject obj)
	{
		Object.Destroy (obj);
		return true;
	}

	public void clear()
	{
	lock(_lock)
		{
		if(show_log)Debugger.Log("*&&&*  clear ");
		m_NameObjectList.GetEnumerator().Dispose();
			// After clearing, each name is loaded from Resources again on its next request.
			m_NameObjectList.Clear();
		}
	}
}
