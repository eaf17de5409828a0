/*
 * Animates one reward slot of an opened chest. On Awake the Eggopen effect prefab is attached as a
 * child, and the icon, count and piece widgets are found by path. SetCurProp stores the client and
 * server items and schedules, by index, the star effect and then the icon reveal. The reveal
 * schedules SetCoverProp 1.5 s later, which either spins the icon and swaps it to a gold sprite
 * when the two items differ, or marks a new hero skin. SetOldGameObjectSta hides the icon and the
 * stars so the slot can be reused.
 */
using System;
using UnityEngine;

public class ViewMakeEggItem : MonoBehaviour
{
    //------------------------定义字段---------------------------
    /// <summary>
    /// 道具图片组件
    /// </summary>
    public UISprite propSp;

    /// <summary>
    /// 物品数量组件
    /// </summary>
    public UILabel propNum;

    /// <summary>
    /// 开启木箱第几个物品获得下标
    /// </summary>
    public Int32 index;

    /// <summary>
    /// 开启木箱最终得到物品的数据 client
    /// </summary>
    public PropVarDataItem propVarItem;

    /// <summary>
    /// 开启木箱最终得到物品的数据 server
    /// </summary>
    public PropVarDataItem exchangeVarItem;

    /// <summary>
    /// 碎片图片组件
    /// </summary>
    public UISprite pieceSp;

    /// <summary>
    /// 宝箱开启
    /// </summary>
    public GameObject eggopen;


    //------------------------打开木箱显示一个物品相关逻辑---------------------------
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		GameObject eggObj = Resources.Load("UIPanels/Eggopen") as GameObject;
		// InitUI finds Eggopen by this child name, so the rename and the order of these calls
		// matter.
		GameObject instantiateEggObj = NGUITools.AddChild(this.gameObject, eggObj);
		instantiateEggObj.name = "Eggopen";
		InitUI();
	}

	private void InitUI()
	{
		//初始化组件
		propSp = transform.Find ("propGo/propIcon").GetComponent<UISprite> ();
		propNum = transform.Find ("propGo/propIcon/num").GetComponent<UILabel> ();
		pieceSp = transform.Find ("propGo/propIcon/piece").GetComponent<UISprite> ();
		eggopen = transform.Find ("Eggopen").gameObject;
	}

    /// <summary>
    /// 根据物品配置表中的物品类型 配置是展示几颗星星   type:物品类型
    /// </summary>
    public Int32 GetRewardLevel(Int32 Type)
    {
        //当物品类型是1金币  
        //物品类型是3皮肤  
        //物品类型是4碎片  
        //物品类型是6经验卡   
        //四种类型的物品 展示的逻辑是  皮肤  经验卡1星  碎片2星      金币3星   
            switch (Type)
            {
                // Types 3 and 6 give 1 star, 4 gives 2 and 1 gives 3, and any other type falls
                // through to 1. The result therefore stays within 1 to 3, matching the effect_1 to
                // effect_3 children.
                case 3:
                    return 1;
                case 6:
                    return 1;
                case 1:
                    return 3;
                case 4:
                    return 2;
                default:
                    break;
            }
        return 1;
    }

    //取消掉前一个物品的星级
    public void SetOldOneRewardEffect()
    {
        // i runs from 1 to 3, covering every star level GetRewardLevel can return.
        for (int i = 1; i < 4; i++)
        {
            eggopen.transform.Find("effect_" + i).gameObject.SetActive(false);
        }  
    }

    //设置需要展示的星级
    public void SetShowEffect()
    {
        Int32 level = GetRewardLevel(propVarItem.GetPropDicItem().propType);
        eggopen.transform.Find("effect_" + level).gameObject.SetActive(true);
    }

    //设置结束以后清除星级
    public void SetOldEffect()
    {
        for (int i = 1; i < 4; i++)
        {
            eggopen.transform.Find("effect_" + i).gameObject.SetActive(false);
        }
    }

    //是否换图片 然后转动
    public void SetCoverProp()
    {
        //只有一个星级的物品转动后会变为金币
        if (exchangeVarItem.propId != propVarItem.propId)
        {
            //这个物品是只有1颗星的 展示过程应该style
            this.propSp.gameObject.AddComponent<TweenRotation>();
            // The tween spins a full 360 degrees about Y in 0.5 s, and SetPropToGold is invoked at
            // 0.25 s, the midpoint of the turn.
            this.propSp.gameObject.GetComponent<TweenRotation>().from = new Vector3(0, 0, 0);
            this.propSp.gameObject.GetComponent<TweenRotation>().to = new Vector3(0, 360, 0);
            this.propSp.gameObject.GetComponent<TweenRotation>().duration = 0.5f;

            this.Invoke("SetPropToGold", 0.25f);

            // Clearing before adding keeps a single destroy callback. Removing the tween when it
            // ends lets a later call add a fresh TweenRotation, so GetComponent does not reach an
            // old one.
            this.propSp.gameObject.GetComponent<TweenRotation>().onFinished.Clear();
            this.propSp.gameObject.GetComponent<TweenRotation>().onFinished.Add(new EventDelegate(this, "RemoveTweenRation"));
        }
        else 
        {
            //开启木箱之后  =碎片  如果碎片存在   然后之前展示不是内存的皮肤加载问题
            //物品的类型  设置游戏中的皮肤
            PropDicItem item = propVarItem.GetPropDicItem();


            // Type 4 is mapped to a skin through the piece table and is marked only when a mapping
            // exists. Types 3 and 6 use the prop id directly as the skin id.
            if (item.propType == 4)
            {
				if (Singleton<SkinHeroPieceDicManager>.Instance.GetSkinHeroPieceDicItemOfPieceId(item.propId) != null)
				{
					Int32 skinId = Singleton<SkinHeroPieceDicManager>.Instance.GetSkinHeroPieceDicItemOfPieceId(item.propId).skinId;

					Singleton<HeroSkinManager>.Instance.SetHeroSkinNew(skinId);
				}
            }
            else if (item.propType == 3 || item.propType == 6)
            {
                Singleton<HeroSkinManager>.Instance.SetHeroSkinNew(item.propId);
            }

        }
    }

    public void RemoveTweenRation()
    {
        GameObject.Destroy(this.propSp.gameObject.GetComponent<TweenRotation>());
    }

    public void SetPropToGold()
    {
        UIAtlas atlasHeadPlayer = Resources.Load("heroHead", typeof(UIAtlas)) as UIAtlas;
        this.propSp.atlas = atlasHeadPlayer;
        this.propSp.SetDimensions(156, 156);
        // Shows sprite 401 from the heroHead atlas at 156x156. The count then shows the server
        // item's amount, but only when the two prop ids differ.
        this.propSp.spriteName = "401";

        if (propVarItem.propId != exchangeVarItem.propId)
        {
            this.propNum.gameObject.SetActive(true);
            this.propNum.text = "+   " + exchangeVarItem.propNum;
        }
        else 
        {
            this.propNum.gameObject.SetActive(false);
        }

    }
     

    /// <summary>
    /// Sets variable property item.
    /// </summary>
    /// <param name="varItem">Variable item.</param>
    public void SetVarPropItem(PropVarDataItem varItem, PropVarDataItem exchangeItem)
    {
        propVarItem = varItem;
        exchangeVarItem = exchangeItem;
    }

    /// <summary>
    /// Sets the cur prop.
    /// </summary>
    /// <param name="varItem">Variable item.</param>
    /// <param name="index">Index.</param>
    public void SetCurProp(PropVarDataItem varItem, PropVarDataItem exchangeItem, Int32 index = 0)
    {
        SetVarPropItem(varItem, exchangeItem);
        // With index 2, the star effect shows at 1.8 s and the icon at 2.7 s, so successive slots
        // reveal 0.9 s apart.
        this.Invoke("SetShowEffect", 0.9f * index);
        this.Invoke("RefreshCurRewardEffect", 0.9f + 0.9f * index);
    }

    /// <summary>
    /// Refreshs the current reward effect.
    /// </summary>
    public void RefreshCurRewardEffect()
    {
        PropDicItem item = propVarItem.GetPropDicItem();
        if (item != null)
        {
            UIAtlas atlasHeadPlayer = null;
            this.propSp.gameObject.SetActive(true);
            this.propNum.text = "+   " + propVarItem.propNum;

            //配置了图集中的名称
            if (item.propType == 4 || item.propType == 1)
            {
                atlasHeadPlayer = Resources.Load("heroHead", typeof(UIAtlas)) as UIAtlas;

                Debugger.LogError("ua" + (atlasHeadPlayer == null));
                this.propSp.atlas = atlasHeadPlayer;
                this.propSp.SetDimensions(156, 156);
                if (item.propType != 1)
                {
                    this.pieceSp.gameObject.SetActive(true);
                }
                else
                {
                    this.pieceSp.gameObject.SetActive(false);
                }

                this.propNum.gameObject.SetActive(true);

            }
            else if (propVarItem.GetPropDicItem().propType == 6 || propVarItem.GetPropDicItem().propType == 3)
            {
                atlasHeadPlayer = Resources.Load("playerSkins", typeof(UIAtlas)) as UIAtlas;
                this.propSp.atlas = atlasHeadPlayer;
                this.propSp.SetDimensions(202, 290);
                this.pieceSp.gameObject.SetActive(false);
                this.propNum.gameObject.SetActive(false);
            }

            Debugger.LogError("propVarItem.GetPropDicItem().propType++++++++" + propVarItem.GetPropDicItem().propType);


            // The sprite name comes from the dictionary entry for every type, and types other than
            // 1, 3, 4 and 6 keep the atlas the sprite already had.
            this.propSp.spriteName = item.propSprite;
            //在物品个数解析完毕之后是否执行
            this.Invoke("SetCoverProp", 1.50f);
        }
        else
        {
            Debugger.LogError("物品表中根本不存在这个 Id 的物品  先看prop 表 然后找服务器 propid是" + propVarItem.propId);
        }
    }

    //初始化木箱的物品显示
    public void SetOldGameObjectSta()
    {
        // The icon becomes visible again only through RefreshCurRewardEffect.
        this.propSp.gameObject.SetActive(false);
        SetOldEffect();
    }
}
