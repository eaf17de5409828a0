/*
 * Drives one row of an activity exchange list. Init resolves an exchange record and its reward and
 * cost props from the dictionaries, fills the labels and sprites, and Refresh picks between the
 * clickable and the exchanged button state. A click checks the activity's score against the cost,
 * then sends an exchange request. ExchangeLogic applies the reply to the shared managers: score,
 * prop counts, new and unlocked skins, and coin and diamond totals. It then plays the reward
 * fly-out through ShowHeroOrEggEffect and the currency burst through PlayDiamondAnim, both using
 * effect objects two levels above this row; Awake must run before Init, since Init writes to the
 * UI references Awake finds.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExchangeItem : MonoBehaviour {

    /// <summary>
    /// These UI references are looked up by child path in InitComponnent, so renaming a child in
    /// the prefab breaks the lookup.
    /// </summary>
    UILabel itemDesc;
    UISprite itemSprite;
	
    UISprite needItemSprite;
    UIButton sureButton;
    GameObject canExchange;
    GameObject unableExchange;

	GameObject lightBg;

    UILabel priceLabel;
    UILabel limitLabel;
    /// <summary>
    /// The exchange record, reward prop and cost prop are set in Init; Refresh and the click
    /// handler read them, so they are null until Init has run.
    /// </summary>
    public ExChangeShipDicItem dicItem;
    public PropDicItem goodsItem;
    public PropDicItem needItem;

	public UISprite propLbTitle;
	/// <summary>
	/// Exchange status and count already exchanged for this row; Init replaces this default with
	/// the caller's item, and ExchangeLogic writes the server's status and total into it before
	/// Refresh reads them.
	/// </summary>
	public DoubleEggActivityVarDataItem varItem = new DoubleEggActivityVarDataItem();
	
	// Use this for initialization
	void Awake () 
	{
		// Finds the child components here so that Init, called later, can fill them.
		InitComponnent();
	}
	
	//兑换 

	public void Init (DoubleEggActivityVarDataItem varDataItem) 
	{
		varItem = varDataItem;
		// The exchange id picks the record, whose propId is the reward and exchangePropId the
		// cost; getPropDicItemOfKey returns a placeholder item with sprite "weizhi" rather than
		// null for an unknown id.
		dicItem = ExChangeShipDicDataManager.Instance.GetExChangeDicItemOfId (varItem.exChangeId);
		goodsItem = PropDicDataManager.Instance.getPropDicItemOfKey (dicItem.propId);
		needItem = PropDicDataManager.Instance.getPropDicItemOfKey (dicItem.exchangePropId);
		// The glow is shown only when the reward's name equals the same literal that
		// PropDicDataManager.eggCoin holds.
		lightBg.SetActive(goodsItem.propName == "扭蛋币");
		
		// Text is count, "x", then the localized name keyed by the reward id; for example propNum
		// 3 and propId 210 give "3x" followed by the text for "exchange_item_210".
		itemDesc.text = dicItem.propNum + "x" + LanguageManager.Instance.getLanguageByTID("exchange_item_" + dicItem.propId);

		itemSprite.spriteName = goodsItem.propSprite;
		// Resizes to the sprite's native size; the egg reward below then overrides this with a
		// fixed 100x100.
		itemSprite.MakePixelPerfect();

		needItemSprite.spriteName = needItem.propSprite;
		priceLabel.text = "x"+dicItem.exchangePropNum;
		if(goodsItem.propId == ActivityConstant.PROP_ID_EGG_NIU)
		{
			itemSprite.SetDimensions(100,100);
		}
		// Refresh reads dicItem, goodsItem and varItem, so it runs only after all three are set.
		Refresh();

		propLbTitle = this.transform.Find("ItemDesc/itemBg").GetComponent<UISprite>();
		// Activity id 2 takes the "double_pao" bubble and 1 takes "weekend_pao"; any other id
		// leaves the prefab's sprite as it is.
		if(ActivityConstant.CurChooseActivityId == 2)
		{
			propLbTitle.spriteName = "double_pao";
		}
		else if(ActivityConstant.CurChooseActivityId == 1)
		{
			propLbTitle.spriteName = "weekend_pao";
		}
	}
	
	void InitComponnent()
	{
		// Paths are relative to this row; PriceLabel and needItem sit under CanExchange, so they
		// hide with it in ChangeToUnableExchange.
		itemDesc = transform.Find ("ItemDesc").GetComponent<UILabel> ();
		itemSprite = transform.Find ("Sprite").GetComponent<UISprite> ();
		priceLabel = transform.Find("SureButton/CanExchange/PriceLabel").GetComponent<UILabel>();
		limitLabel = transform.Find("LimitLabel").GetComponent<UILabel>();
		sureButton = transform.Find ("SureButton").GetComponent<UIButton> ();
		canExchange = sureButton.transform.Find ("CanExchange").gameObject;
		unableExchange = sureButton.transform.Find ("UnableExchange").gameObject;
		
		// Set once here because the localized exchanged caption is the same for every item.
		unableExchange.transform.Find("Label").GetComponent<UILabel>().text = LanguageManager.Instance.getLanguageByTID("have_exchanged");
		
		needItemSprite = canExchange.transform.Find ("needItem").GetComponent<UISprite> ();

		lightBg = transform.Find("LightBg").gameObject;
		// Assigning onClick replaces any click handler already on the button rather than adding
		// another.
		UIEventListener.Get(sureButton.gameObject).onClick = CLickLogic;
	}
	
	/// <summary>
	/// Refreshs the panel.
	/// </summary>
	/// <param name="exchageId">Exchage identifier.</param>
	public void RefreshPanel(int exchageId)
	{
	}
	
	/// <summary>
	/// Blocks the request locally when the current activity's score is below the cost: activity 2
	/// reads the double-egg score and any other id the weekend score. For example, with cost 50 and
	/// score 40 a tip is shown and nothing is sent; otherwise the loading overlay is shown and the
	/// request goes out with ExchangeLogic as its callback.
	/// </summary>
	public void CLickLogic(GameObject go)
	{
        if (ActivityConstant.CurChooseActivityId == 2)
        {
            if (dicItem == null)
            {
                Debugger.LogError("dicItemdicItemdicItemdicItem====nul;");
            }
            else
            {
                Debugger.LogError("dicItemdicItemdicItemdicItem====yououyoyuoyou;");
            }
            if (DoubleEggActivityVarDataManger.Instance.activityNum < dicItem.exchangePropNum)
            {
                // The tip is placed at y = GameConfigs.height / 5.
                TipsManager.Instance.showTipOnce(LanguageManager.Instance.getLanguageByTID("cannt_change"),new Vector3(0, GameConfigs.height / 10f * 2,0), false);
                return;
            }
        }
        else
        {
            if (WeekendActivityVarManger.Instance.weekendScoreNum < dicItem.exchangePropNum)
            {
                TipsManager.Instance.showTipOnce( LanguageManager.Instance.getLanguageByTID("cannt_change"), new Vector3(0, GameConfigs.height / 10f * 2, 0), false);
                return;
            }
        }
		UIManager.showLoading(true);
      
        JsonObject data = new JsonObject();
		data.encode("user",UserDataManager.Instance.UserId);
		data.encode("exchangeId",dicItem.itemId);
		data.encode("activityId", ActivityConstant.CurChooseActivityId);
		// The returned string is not used; the result arrives through ExchangeLogic.
		string httpResult = NetManager.Instance.call(NetConfig.HttpTaskType.HttpTaskType_Exchange_Prop,data,string.Empty,ExchangeLogic);
	
	}

	/// <summary>
	/// Handles the exchange reply. Code -1005 on the outer reply, or an inner code other than 1,
	/// shows the failure tip and changes nothing. On inner code 1 it stores status and total on
	/// varItem, copies curScore to the score holder of the activity named in the reply, and flags
	/// skins as new. It merges finalValue into the held props, refreshes this row, raises the
	/// activity score event, syncs coin and diamond totals, and plays a reward effect for each
	/// changeValue entry.
	/// </summary>
	public void ExchangeLogic(NetData netData)
	{
		// Hidden before parsing so that every branch below leaves the overlay cleared.
		UIManager.showLoading(false);
		DouActivityExchangePropDataBase resData = LitJson.JsonMapper.ToObject<DouActivityExchangePropDataBase>(netData._data);
		if(resData.code == -1005)
		{
			TipsManager.Instance.showTipOnce(LanguageManager.Instance.getLanguageByTID("change_failed"),new Vector3(0, GameConfigs.height / 10f * 2,0), false);
			return;
		}
		if(resData != null)
		{
			if(resData.data == null)
			{
				Debugger.LogError("data.datadata.datadata.datadata.datadata.data== null");
			}
			if(resData.data != null)
			{
				if(resData.data.code == 1)
				{
                    int exchageId = resData.data.exchangeId;
					// Stored before Refresh below, which uses the status to choose the button
					// state.
					varItem.exChangeSta = resData.data.exchangeStatus;
					varItem.exchangedNum = resData.data.totalNum;
                    //兑换积分次数
                    if (resData.data.activityId == 2)
                    {
                        // The reply's activityId, not CurChooseActivityId, decides which score
                        // holder is overwritten with the server's curScore.
                        DoubleEggActivityVarDataManger.Instance.activityNum = resData.data.curScore;
						FentaRel.TKEventOfValue(FentaRel.TKE_1220_CHRISMAS_ITEM_CLICK, ExChangeShipDicDataManager.Instance.getExchangeEventContent(exchageId));
                    }
                    else
                    {
                        WeekendActivityVarManger.Instance.weekendScoreNum = resData.data.curScore;
						FentaRel.TKEventOfValue(FentaRel.TKE_1220_WEEKEND_ITEM_CLICK, ExChangeShipDicDataManager.Instance.getExchangeEventContent(exchageId));
                    }
                    //判断英雄碎片是不是可用了  是方式到英雄碎片精灵中进行合成
					if(goodsItem.propType == 4)
                    {
                        // For a piece reward, the skin is flagged new when the player held none of
                        // this piece, or held fewer than the skin's pieceNum; for example pieceNum
                        // 30 with 12 held flags it. These counts are read before
                        // InitDataFromHttp40 below updates the list.
                        PropVarDataItem pieceItem = PropVarDataManger.Instance.GetPropVarDataItemOfPropId(goodsItem.propId);
                        if(pieceItem == null)
                        {
							
                            HeroSkinManager.Instance.SetHeroSkinNew(SkinHeroPieceDicManager.Instance.GetSkinHeroPieceDicItemOfPieceId(goodsItem.propId).skinId);
                        }
                        else
                        {
							
                            int needNum = SkinHeroPieceDicManager.Instance.GetSkinHeroPieceDicItemOfPieceId(goodsItem.propId).pieceNum;
                            if(pieceItem.propNum <needNum)
                            {
                                HeroSkinManager.Instance.SetHeroSkinNew(SkinHeroPieceDicManager.Instance.GetSkinHeroPieceDicItemOfPieceId(goodsItem.propId).skinId);
                            }
                        }
                    }
                    // 判断英雄皮肤 生成id 做特殊处理
                    else if (goodsItem.propType == 6 && !UserDataManager.Instance.getIsUnlockSkinId(goodsItem.propId))
                    {
                        // A skin reward is flagged new only when it is not yet unlocked; the
                        // unlock itself is stored in the changeValue loop below.
                        HeroSkinManager.Instance.SetHeroSkinNew(goodsItem.propId);
                    }
					
					// finalValue carries absolute counts, so each entry overwrites or adds to the
					// held list, and the returned list is what the 401 and 402 checks below
					// search; an empty string clears the whole held list instead.
					List<PropVarDataItem> changeData =PropVarDataManger.Instance.InitDataFromHttp40(resData.data.finalValue);;
					
					// Runs after varItem's status and total are updated, so the button and limit
					// label show the reply's values.
					Refresh();
					EventDispatcher.instance.InvokeEvent(EventNameList.eEventActivityScore);
					// When 401 appears in finalValue, the held count of PROP_COIN_ID is compared
					// with the user's coin total; only a difference updates the total, refreshes
					// the home counters and plays the gold burst.
					if(findChangeDataById(changeData,401))
					{
						PropVarDataItem vardItem = PropVarDataManger.Instance.GetPropVarDataItemOfPropId(ActivityConstant.PROP_COIN_ID);
						{
							if(vardItem != null)
							{
								if(vardItem.propNum != UserDataManager.Instance.CoinNum)
								{
									UserDataManager.Instance.CoinNum = vardItem.propNum;
									EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshHomeGlodAndDiamond);
									PlayDiamondAnim(401);
								}
							}
						}
					}
					
					// Same steps for 402, comparing PROP_DIAMOND_ID with the diamond total and
					// playing the diamond burst.
					if(findChangeDataById(changeData,402))
					{
						PropVarDataItem vardItem = PropVarDataManger.Instance.GetPropVarDataItemOfPropId(ActivityConstant.PROP_DIAMOND_ID);
						if(vardItem != null)
						{
							if(vardItem.propNum != UserDataManager.Instance.DiamondNum)
							{
								UserDataManager.Instance.DiamondNum = vardItem.propNum;
								EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshHomeGlodAndDiamond);
								PlayDiamondAnim(402);
							}
						}
					}
				    // changeValue lists what this exchange granted, as "id:num,id:num"; each entry
				    // plays its effect, and a skin-type entry (propType 6) with a nonzero id is
				    // marked unlocked.
				    List<PropVarDataItem> changeList = PropVarDataManger.Instance.GetPropItemsFromPropStr(resData.data.changeValue);
					for(int i =0;i<changeList.Count;i++)
					{
						PropVarDataItem vardItem = changeList[i];
						//英雄或者蛋动画
						ShowHeroOrEggEffect(vardItem);
						// This local shadows the dicItem field only inside the loop.
						PropDicItem dicItem = vardItem.GetPropDicItem();
						if(dicItem.propType == 6)
						{
							int heroId = vardItem.propId;
							if(heroId != 0)
							{
								Debugger.LogError("vardItem.propIdvardItem.propId====="+vardItem.propId);
								UserDataManager.Instance.setUnlockSkinId(heroId, true);        
							}
						}
					}
				}
				else
				{
					TipsManager.Instance.showTipOnce(LanguageManager.Instance.getLanguageByTID("change_failed"),new Vector3(0, GameConfigs.height / 10f * 2,0), false);
				}
			}
		}else{
			Debugger.LogError("兑换失败");
		}

	}

	public void ShowHeroSp() 
	{
		// Called by name 0.3 s after a skin effect starts, to reveal the sprite that
		// ShowHeroOrEggEffect set up on the effect panel under the row's grandparent.
		UISprite heroSp = this.transform.parent.parent.Find("getHeroEffecrPanel/heroSp").GetComponent<UISprite>();
		heroSp.gameObject .SetActive(true);
	}

	public void SetPieceNumTextNull() 
	{
		// Called by name 0.5 s after a "+N" piece count is shown, to clear it.
		UILabel pieceNumLabel = this.transform.parent.parent.Find("getHeroEffecrPanel/skin_piece_num").GetComponent<UILabel>();
		pieceNumLabel.text = string.Empty;
	}
	
	/// <summary>
	/// Plays the fly-out for one gained prop on the shared effect panel. Type 6 uses the
	/// playerSkins atlas at 202x290, shows the Hecheng and skin parts, and reveals the sprite after
	/// 0.3 s. Types 5 and 4 use heroHead at 156x156 and show "+N" for counts above 1. The sprite
	/// then spins, moves from (614,-93) and shrinks to zero over 0.5 s, after a delay of 2.5 s for
	/// type 6 and 0.5 s otherwise.
	/// </summary>
	public void ShowHeroOrEggEffect(PropVarDataItem varDataItem)
	{
		UISprite sp = this.transform.parent.parent.Find("getHeroEffecrPanel/heroSp").GetComponent<UISprite>();
		UILabel pieceNumLabel = this.transform.parent.parent.Find("getHeroEffecrPanel/skin_piece_num").GetComponent<UILabel>();
		UIAtlas atlas = null;
		if(varDataItem.GetPropDicItem().propType == 6)
		{
			atlas = Resources.Load("playerSkins", typeof(UIAtlas))	as UIAtlas;
			sp.SetDimensions(202,290);
			this.transform.parent.parent.Find("getHeroEffecrPanel/Hecheng").gameObject.SetActive(true);
			pieceNumLabel.text = string.Empty;
			this.Invoke("ShowHeroSp", 0.3f);
			this.transform.parent.parent.Find("getHeroEffecrPanel/skin").gameObject.SetActive(true);
			this.transform.parent.parent.Find("getHeroEffecrPanel/eggActivityBtn").gameObject.SetActive(false);
		}
		else if(varDataItem.GetPropDicItem().propType == 5)
		{
			if(varDataItem.propNum  > 1)
			{
				pieceNumLabel.text = "+"+ varDataItem.propNum;
				this.Invoke("SetPieceNumTextNull", 0.5f);
			}
			else{
				pieceNumLabel.text = string.Empty;
			}
			atlas = Resources.Load("heroHead", typeof(UIAtlas))	as UIAtlas;
			sp.SetDimensions(156,156);
			sp.gameObject .SetActive(true);
			this.transform.parent.parent.Find("getHeroEffecrPanel/Hecheng").gameObject.SetActive(false);
			this.transform.parent.parent.Find("getHeroEffecrPanel/skin").gameObject.SetActive(false);
			this.transform.parent.parent.Find("getHeroEffecrPanel/eggActivityBtn").gameObject.SetActive(true);
		}
		else if(varDataItem.GetPropDicItem().propType == 4)
		{
			if(varDataItem.propNum  > 1)
			{
				pieceNumLabel.text = "+"+ varDataItem.propNum;
				this.Invoke("SetPieceNumTextNull", 0.5f);
			}
			else{
				pieceNumLabel.text = string.Empty;
			}
			sp.gameObject .SetActive(true);
			atlas = Resources.Load("heroHead", typeof(UIAtlas))	as UIAtlas;
			sp.SetDimensions(156,156);
			this.transform.parent.parent.Find("getHeroEffecrPanel/Hecheng").gameObject.SetActive(false);
			this.transform.parent.parent.Find("getHeroEffecrPanel/skin").gameObject.SetActive(true);
			this.transform.parent.parent.Find("getHeroEffecrPanel/eggActivityBtn").gameObject.SetActive(false);
		}

		// Only the three types above set an atlas, so any other type shows nothing.
		if(atlas != null)
		{
			this.transform.parent.parent.Find("getHeroEffecrPanel").gameObject.SetActive(true);
			sp.atlas = atlas;
			sp.spriteName = varDataItem.GetPropDicItem().propSprite;
			// Tweens are added fresh on each call and removed when the scale tween ends, so each
			// play starts from its from values.
			TweenRotation rotation = sp.gameObject.AddComponent<TweenRotation>();
			
			rotation.from =  new Vector3(0,0,0);
			rotation.to= new Vector3(0,0,1800);
			rotation.duration = 0.5f;
			if(varDataItem.GetPropDicItem().propType == 6)
			{
				rotation.delay =2.5f;
			}
			else
			{
				rotation.delay =0.5f;
			}
			rotation.PlayForward();
			TweenPosition tw = sp.gameObject.AddComponent<TweenPosition>();
			tw.from =  new Vector3(614,-93,0);
			// Type 5 ends at x 1034; the other types end at x 1134.
			if(varDataItem.GetPropDicItem().propType ==5)
			{
				tw.to= new Vector3(1034,-439,0);
			}else
			{
				tw.to= new Vector3(1134,-439,0);
			}
		
			tw.duration = 0.5f;
			if(varDataItem.GetPropDicItem().propType == 6)
			{
				tw.delay =2.5f;
			}
			else
			{
				tw.delay =0.5f;
			}
			tw.PlayForward();
			
			TweenScale ts = sp.gameObject.AddComponent<TweenScale>();
			ts.from =  new Vector3(1,1,1);
			ts.to= new Vector3(0,0,0);
			ts.duration = 0.5f;
			if(varDataItem.GetPropDicItem().propType == 6)
			{
				ts.delay =2.5f;
			}
			else
			{
				ts.delay =0.5f;
			}
			
			ts.PlayForward();
			// When the shrink finishes, the panel is hidden, the sprite's scale, position and
			// rotation are reset to the tween start values, and the three added tweens are
			// destroyed.
			EventDelegate.Add (ts.onFinished, delegate() 
			{
				this.transform.parent.parent.Find("getHeroEffecrPanel").gameObject.SetActive(false);
				sp.gameObject.transform.localScale = new Vector3(1,1,1);
				sp.gameObject.transform.localPosition = new Vector3(614,-93,0);	
				sp.gameObject.transform.eulerAngles = new Vector3(0,0,0);
				UnityEngine.Object.Destroy(rotation);
				UnityEngine.Object.Destroy(ts);
				UnityEngine.Object.Destroy(tw);
				sp.gameObject .SetActive(false);
				return ;
			});
		}
	}

	/// <summary>
	/// Spawns the coin or diamond burst prefab under thiseffectGo: 402 picks the diamond prefab,
	/// the home diamond icon and "gem4", and 401 picks the gold ones and "coin4". Each child of the
	/// prefab flies to that icon through its TweenTransform and destroys itself when done.
	/// </summary>
	private void PlayDiamondAnim(int PropId)
	{
		this.transform.parent.parent.Find("thiseffectGo").gameObject .SetActive(true);
		Transform diamondTf = null;
		string prefabName = string.Empty;
		if(PropId == 402)
		{
			diamondTf = gameObject.transform.parent.parent.Find("home_diamond/diamond_sprite");
			prefabName = "prefab/Animator/diamond_ani";
			this.transform.parent.parent.Find("thiseffectGo/coinSp").GetComponent<UISprite>().spriteName = "gem4";
		}
		else if(PropId ==  401)
		{
			diamondTf = gameObject.transform.parent.parent.Find("home_gold/gold_sprite");
			prefabName = "prefab/Animator/gold_ani";
			this.transform.parent.parent.Find("thiseffectGo/coinSp").GetComponent<UISprite>().spriteName = "coin4";
		}
		
		GameObject diamond = NGUITools.AddChild(this.transform.parent.parent.Find("thiseffectGo").gameObject,(Resources.Load(prefabName) as GameObject));
		diamond.transform.localPosition = Vector3.zero;
		int i = 0;
		for (i = 0; i < diamond.transform.childCount; i++) 
		{
			GameObject diamondObj=diamond.transform.GetChild(i).gameObject;
			diamondObj.SetActive(true);
			// Every child is used as if it has a TweenTransform; a TweenAlpha is optional and is
			// replayed from its start.
			TweenTransform tweenTrans = diamondObj.GetComponent<TweenTransform>();
			TweenAlpha tweenAlpha = diamondObj.GetComponent<TweenAlpha>();
			tweenTrans.to = diamondTf;
			if(tweenAlpha)
			{
				tweenAlpha.ResetToBeginning();
				tweenAlpha.PlayForward();
			}			
			EventDelegate.Add (tweenTrans.onFinished, delegate() 
			{
				UnityEngine.Object.Destroy(diamondObj);
				return ;
			});
		}
		// Both timers are 1 s, so the prefab is removed when RefreshCoinAndDiamondNum hides the
		// layer and raises the refresh event.
		UnityEngine.Object.Destroy(diamond,1f);
		this.Invoke("RefreshCoinAndDiamondNum",1f);	
	}

	public void RefreshCoinAndDiamondNum()
	{
		this.transform.parent.parent.Find("thiseffectGo").gameObject .SetActive(false);
		EventDispatcher.instance.InvokeEvent(EventNameList.eEventActivityPanelDiamondAndGoldRefresh);
	}
	
	/// <summary>
	/// Sets the button state first, then the limit text: limitType 1 prefixes the localized
	/// "everyday" text, otherwise activity 1 prefixes "weekly", and any other case shows only the
	/// counts, so 2 of 5 gives "2/5". The piece badge on the reward icon is shown only for propType
	/// 4.
	/// </summary>
	public void Refresh(GameObject obj = null)
	{
		RefreshSureButton();
		if(dicItem.limitType == 1)
		{
			limitLabel.text = LanguageManager.Instance.getLanguageByTID("everyday")+varItem.exchangedNum+"/"+ dicItem.limitNum;
		}else if(ActivityConstant.CurChooseActivityId  == 1){
			
			limitLabel.text = LanguageManager.Instance.getLanguageByTID("weekly")+varItem.exchangedNum+"/"+ dicItem.limitNum;
		}
		else{
			limitLabel.text = varItem.exchangedNum+"/"+ dicItem.limitNum;
		}
		if(goodsItem.propType == 4)
		{
			itemSprite.transform.Find("pieceSp").gameObject.SetActive(true);
					
		}else
		{
			itemSprite.transform.Find("pieceSp").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The button is enabled only when the status is 1 and the reward is not already owned; a piece
	/// (type 4) whose skin is unlocked, or an unlocked skin (type 6), disables it just as any other
	/// status does.
	/// </summary>
	private void RefreshSureButton()
	{
		if(varItem.exChangeSta == 1)
		{
				//判断英雄碎片是不是可用了
			if(goodsItem.propType == 4 &&UserDataManager.Instance.getIsUnlockSkinId(SkinHeroPieceDicManager.Instance.GetSkinHeroPieceDicItemOfPieceId(goodsItem.propId).skinId ))
			{
				ChangeToUnableExchange();
			}
				// 判断英雄皮肤
			else if  (goodsItem.propType == 6 &&UserDataManager.Instance.getIsUnlockSkinId(goodsItem.propId))
			{
				ChangeToUnableExchange();
			}else
			{
				ChangeToCanExchange();
			}
		}
		else
		{
			ChangeToUnableExchange();
		}
	}
	
	public void ChangeToCanExchange()
	{
		sureButton.gameObject.GetComponent<BoxCollider>().enabled = true;
		sureButton.GetComponent<UISprite>().enabled = true;
		canExchange.SetActive(true);
		unableExchange.SetActive(false);
		limitLabel.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Collider and sprite are turned off together, so the button takes no clicks and is not drawn;
	/// the limit label hides with it.
	/// </summary>
	public void ChangeToUnableExchange()
	{
		sureButton.gameObject.GetComponent<BoxCollider>().enabled = false;
		sureButton.GetComponent<UISprite>().enabled = false;
		canExchange.SetActive(false);
		unableExchange.SetActive(true);
		limitLabel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Linear scan that returns true at the first entry with a matching propId, and false for an
	/// empty list.
	/// </summary>
	public bool findChangeDataById(List<PropVarDataItem> changeData,int propId)
	{
		foreach(PropVarDataItem vardata in changeData)
		{
			if(vardata.propId == propId)
			{
				return true;
			}
			
		}
		return false;
	}
}
