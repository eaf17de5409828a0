/*
 * Keeps a static registry of NGUI panels. CreateUI loads a prefab from Resources/UIPanels,
 * instantiates it under GameValues.Instance.UIRoot, wraps it in a UIClass and pushes it onto
 * m_stack, or onto message_stack for the MessageTips case. GetUI, GetMessageUI and
 * GetStackTopUIType read those stacks so callers can check what is open. The PopUI overloads,
 * RemoveUI, PopAll and PopMessageUI take entries off and destroy their GameObjects. The loading
 * panel is kept apart in loadObject and is created and removed only through showLoading; the
 * setLoading methods pass request data on to it while it exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// A static class in all but name: every member is static and all state lives in the three static
/// fields, so every caller shares one set of stacks.
/// </summary>
public class UIManager {
	
	/// <summary>
	/// The single loading panel instance, or null when none has been made. It is never pushed onto
	/// either stack, so PopAll and the other stack methods leave it alone.
	/// </summary>
	public static GameObject loadObject;
    /// <summary>
    /// Main panel stack: the top is the most recently created panel that is still open. check,
    /// GetUI and GetStackTopUIType all read this stack.
    /// </summary>
    public static Stack<UIClass> m_stack = new Stack<UIClass>();
    /// <summary>
    /// Separate stack for message tips, so popping main panels does not remove them, and the
    /// reverse.
    /// </summary>
    public static Stack<UIClass> message_stack = new Stack<UIClass>();
	/// <summary>
	/// Uses Unity's overloaded null comparison, so it turns false once the loading panel has been
	/// destroyed. Unity's Destroy only takes effect at the end of the frame, so the result changes
	/// after that point.
	/// </summary>
	public static bool IsLoading()
	{
		return loadObject != null;
	}
    /// <summary>
    /// Nearly every case follows one pattern: run a duplicate guard, instantiate the prefab under
    /// UIRoot with NGUITools.AddChild, record the type and GameObject in a new UIClass, then push
    /// it. The method returns that UIClass. It returns null when a guard rejects the request, and
    /// also for types whose case builds nothing.
    /// </summary>
    public static UIClass CreateUI(UIType _type)
    {
        UIClass bi = null;
		Debugger.Log ("***********createui type is " + _type);
        switch (_type)
        {
            case UIType.UI_Start:
                {
                    // check only blocks when the same type is already on top of m_stack, so an
                    // identical panel deeper in the stack does not stop a second one.
                    if (!check(_type))
                    {
                        return null;
                    }

                    // The joysticks and skill controls are hidden before the login panel appears.
                    // Each is null-checked on its own, so any of them can be missing.
                    if (GameValues.Instance.moveJoy) {GameValues.Instance.moveJoy.SetActive(false);}
                    if (GameValues.Instance.arrowJoy) {GameValues.Instance.arrowJoy.SetActive(false);}
				    if (SkillManager.Instance.SkillObject != null) {SkillManager.Instance.SkillObject.SetActive(false);}
					
                    // Sets the shared game state to the start state before the panel is built.
                    // Several other cases do the same.
                    TempNetData.Instance.gameState = GameState.E_Game_In_Start;
                    GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/LoginPanel") as GameObject);
                    bi = new UIClass();
                    bi.type = _type;
                    bi.obj = go;
                    m_stack.Push(bi);
                }
                break;
            case UIType.UI_Reconnecting:
                {
                }
                break;
            case UIType.UI_ChooseSkinPanel:
                {
                    if (!check(_type))
                    {
                        return null;
                    }
                    TempNetData.Instance.gameState = GameState.E_Game_In_Start;
                    GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/ChooseSkinPanel") as GameObject);
                    bi = new UIClass();
                    bi.type = _type;
                    bi.obj = go;
                    m_stack.Push(bi);
                }
                break;
            case UIType.UI_SettingPanel:
                {
                    if (!check(_type))
                    {
                        return null;
                    }
                    TempNetData.Instance.gameState = GameState.E_Game_In_Start;
                    GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/SetingPanel") as GameObject);
                    bi = new UIClass();
                    bi.type = _type;
                    bi.obj = go;
                    m_stack.Push(bi);
                }
                break;
			case UIType.UI_GuideEnd:
				{
					if (!check(_type))
					{
                        return null;
                    }
					
					GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot,Resources.Load("UIPanels/GuideEndPanel") as GameObject);
					bi = new UIClass();
    				bi.type = _type;
    				bi.obj = go;
					m_stack.Push(bi);
				}
				break;
			case UIType.UI_GameOver:
				{
					if (!check(_type))
					{
                        return null;
                    }
					
					GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot,Resources.Load("UIPanels/GameOverPanel") as GameObject);
					bi = new UIClass();
    				bi.type = _type;
    				bi.obj = go;
					m_stack.Push(bi);
				}
				break;
			case UIType.UI_Team:
            {
                if (!check(_type))
                {
                    return null;
                }
                GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/TeamPanel") as GameObject);
                bi = new UIClass();
                bi.type = _type;
                bi.obj = go;
                m_stack.Push(bi);
            }
				break;
			case UIType.UI_ChooseHeroPanel:
			{
                if (!check(_type))
                {
                    return null;
                }
                GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/ChooseHeroPanel") as GameObject);
                bi = new UIClass();
                bi.type = _type;
                bi.obj = go;
                m_stack.Push(bi);
			}
				break;
			case UIType.UI_EmailPanel:
			{
                if (!check(_type))
                {
                    return null;
                }
                GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot,Resources.Load("UIPanels/EmailPanel") as GameObject);
                bi = new UIClass();
                bi.type = _type;
                bi.obj = go;
                m_stack.Push(bi);
			}
				break;
			case UIType.UI_CreateTeam:
			{
                if (!check(_type))
                {
                    return null;
                }
                GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/TeamCreatePanel") as GameObject);
                bi = new UIClass();
                bi.type = _type;
                bi.obj = go;
                m_stack.Push(bi);
			}
				break;
			case UIType.UI_TeamSelectTips:
			{
                if (!check(_type))
                {
                    return null;
                }
                GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/TeamTips2") as GameObject);
                bi = new UIClass();
                bi.type = _type;
                bi.obj = go;
                m_stack.Push(bi);
			}
				break;
			case UIType.UI_FreeAd:
			{
                if (!check(_type))
                {
                    return null;
                }
                GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/AdPanel") as GameObject);
                bi = new UIClass();
                bi.type = _type;
                bi.obj = go;
                m_stack.Push(bi);
			}
				break;
			case UIType.UI_RoomOver:
			{
                if (!check(_type))
                {
                    return null;
                }
				Debugger.Log("***&&&create UI_RoomOver");
                GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/RoomOverPanel") as GameObject);
                bi = new UIClass();
                bi.type = _type;
                bi.obj = go;
                m_stack.Push(bi);
			}
				break;
			case UIType.UI_Team5V5Over:
			{
                if (!check(_type))
                {
                    return null;
                }
                GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/Team5V5OverPanel") as GameObject);
                bi = new UIClass();
                bi.type = _type;
                bi.obj = go;
                m_stack.Push(bi);
			}
				break;
			case UIType.UI_TimeActiviyPanel:
			{
                if (!check(_type))
                {
                    return null;
                }
                GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/TimerActivityPanel") as GameObject);
                bi = new UIClass();
                bi.type = _type;
                bi.obj = go;
                m_stack.Push(bi);
			}
				break;
			case UIType.UI_UpdateTips:
			{
                if (!check(_type))
                {
                    return null;
                }
                GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/UpdateTips") as GameObject);
                bi = new UIClass();
                bi.type = _type;
                bi.obj = go;
                m_stack.Push(bi);
			}
				break;
		case UIType.UI_NetBadTips:
		{
			if (!check(_type))
			{
				return null;
			}
			GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/Tips_button1") as GameObject);
			bi = new UIClass();
			bi.type = _type;
			bi.obj = go;
			// This panel's behaviour comes from a NetBadTips component added at runtime to the
			// generic Tips_button1 prefab, not from the prefab itself.
			go.AddComponent<NetBadTips>();
			m_stack.Push(bi);
		}
			break;
		case UIType.UI_CommonTips:
		{
			if (!check(_type))
			{
				return null;
			}
			GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/CommonTipsPanel") as GameObject);
			bi = new UIClass();
			bi.type = _type;
			bi.obj = go;
			m_stack.Push(bi);
		}
			break;
			case UIType.UI_Team5V5Pre:
			{
                if (!check(_type))
                {
                    return null;
                }
                GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/Team5V5PlanPanel") as GameObject);
                bi = new UIClass();
                bi.type = _type;
                bi.obj = go;
                m_stack.Push(bi);
			}
				break;
			case UIType.UI_Team5V5Panel:
			{
			    // The 5v5 panel is refused while the current mode is battle royale or qualifying,
			    // or while any battle royale or qualifying panel is open anywhere in m_stack.
			    // GetUI returns a GameObject, and Unity converts it to false when it is null.
			    if (GameLogic.ModeManager.getModeType() == EModeType.eBattleRoyale || GetUI(UIType.UI_BattleRoyalePanel) ||
                    GameLogic.ModeManager.getModeType() == EModeType.eQualifying || GetUI(UIType.UI_QualifyingReady) || GetUI(UIType.UI_QualifyingSelect))
                {
                    return null;
                }
                // The top message tip is removed before the duplicate check runs, so it is dropped
                // even when check then rejects the request.
                PopMessageUI();
                if (!check(_type))
                {
                    return null;
                }
                GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/Team5V5Panel") as GameObject);
                bi = new UIClass();
                bi.type = _type;
                bi.obj = go;
                m_stack.Push(bi);
			}
				break;
            case UIType.UI_MessageTips:
            {
                // This guard searches the whole message_stack rather than only its top, so at most
                // one MessageTips entry can exist there at a time.
                if (GetMessageUI(_type))
                    return null;
                GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/MessageTips") as GameObject);
                bi = new UIClass();
                bi.type = _type;
                bi.obj = go;
                // Unlike every other case, this entry goes onto message_stack, and only
                // PopMessageUI removes it.
                message_stack.Push(bi);
            }
                break;
		case UIType.UI_Team5V5Return:
			{
				// This guard looks for the type in message_stack, not through check, while the
				// created panel is pushed onto m_stack.
				if (GetMessageUI(_type))
					return null;
				GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/ReturnGame") as GameObject);
				bi = new UIClass();
				bi.type = _type;
				bi.obj = go;
				m_stack.Push(bi);
			}
			break;
		case UIType.UI_MoreGames:
			{
				if (GetMessageUI(_type))
					return null;
				GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/MoreGamePanel") as GameObject);
				bi = new UIClass();
				bi.type = _type;
				bi.obj = go;
				m_stack.Push(bi);
			}
			break;
		case UIType.UI_SharePanel:
			{
				if (GetMessageUI(_type))
					return null;
				GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/SharePanel") as GameObject);
				bi = new UIClass();
				bi.type = _type;
				bi.obj = go;
				m_stack.Push(bi);
            }
            break;
		case UIType.UI_SingleLimitedResultView:
            {
                if (!check(_type))
                {
                    return null;
                }
                GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/TimerOverPanel") as GameObject);
                bi = new UIClass();
                bi.type = _type;
                bi.obj = go;
                m_stack.Push(bi);
            }
             break;
        case UIType.UI_DiamondStore:
        // Both store types share one prefab. The type is passed to SetStoreType so the panel can
        // tell which store to show. The prefab must carry a StorePanelManager, or the call on the
        // result of GetComponent throws.
        case UIType.UI_GlodCoinStore:
        {
                if (!check(_type))
                {
                    return null;
                }
                GameObject go;

            go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/StorePanel") as GameObject);
            StorePanelManager storePanelManager = go.GetComponent<StorePanelManager>();
            storePanelManager.SetStoreType(_type);

            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
		case UIType.UI_newMoneySystem:
        {
			if (!check(_type))
			{
				return null;
			}
			GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot,Resources.Load("UIPanels/GiftPanel") as GameObject);
			bi = new UIClass();
			bi.type = _type;
			bi.obj = go;
			m_stack.Push(bi);
		}
		break;
		case UIType.UI_GIFT_BOX:
		{
            if (!check(_type))
            {
                return null;
            }
			GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/BoxPanel") as GameObject);
            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
		}
		break;
		case UIType.UI_FirstCharge:
		{
            if (!check(_type))
            {
                return null;
            }
			GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/FirstPayPanel") as GameObject);
			bi = new UIClass();
			bi.type = _type;
			bi.obj = go;
			m_stack.Push(bi);
		}
		break;
		case UIType.UI_UpdateTips2:
		{
            if (!check(_type))
            {
                return null;
            }
			GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/UpdateTips2") as GameObject);
			bi = new UIClass();
			bi.type = _type;
			bi.obj = go;
			m_stack.Push(bi);
		}
		break;
		case UIType.UI_FirstChargeSuc:
		{
			if (!check(_type))
			{
				return null;
			}
			GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/FirstPayPanel2") as GameObject);
			bi = new UIClass();
			bi.type = _type;
			bi.obj = go;
			m_stack.Push(bi);
		}
		break;
        case UIType.UI_NewHeroPanel:
        {
            if (!check(_type))
            {
                return null;
            }
            GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/NewHeroPanel") as GameObject);
            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
        case UIType.UI_RelivePanel:
        {
            if (!check(_type))
            {
                return null;
            }
            GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/ResurrectionPanel") as GameObject);
            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
		 case UIType.UI_RelivePanel2:
        {
            if (!check(_type))
            {
                return null;
            }
			GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/ResurrectionPanel2") as GameObject);

            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
        case UIType.UI_NoticePanel:
        {
            if (!check(_type))
            {
                return null;
            }
            GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/NoticePanel") as GameObject);

            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
		case UIType.UI_BattleRoyalePanel:
		{
			if (!check(_type))
			{
				return null;
			}
			GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/BattleRoyalePanel") as GameObject);
			bi = new UIClass();
			bi.type = _type;
			bi.obj = go;
			m_stack.Push(bi);
		}
		break;
		case UIType.UI_BattleRoyaleEndPanel:
		{
			if (!check(_type))
			{
				return null;
			}
			GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/BattleRoyaleOverPanel") as GameObject);
			
			bi = new UIClass();
			bi.type = _type;
			bi.obj = go;
			m_stack.Push(bi);
		}
		break;
        case UIType.UI_QualifyingReady:
        {
            if (!check(_type))
            {
                return null;
            }
            GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/TeamQualifyingPanel") as GameObject);

            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
        case UIType.UI_QualifyingSelect:
        {
            if (!check(_type))
            {
                return null;
            }
            GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/TeamQualifyingSelectPanel") as GameObject);

            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
        case UIType.UI_QualifyInfo:
        {
            if (!check(_type))
            {
                return null;
            }
            GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/QualifyingInfoPanel") as GameObject);

            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
        case UIType.UI_QualifyingRewardInfo:
        {
            if (!check(_type))
            {
                return null;
            }
            GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/TeamQualifyingInfoPanel") as GameObject);

            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
        case UIType.UI_QualifyingSettlement:
        {
            if (!check(_type))
            {
                return null;
            }
            GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/TeamQualifyingOverPanel") as GameObject);

            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
        case UIType.UI_QualifyingSeasonSettlement:
        {
            if (!check(_type))
            {
                return null;
            }

            // Refused on the user's first game. It also requires UI_Start to be open somewhere in
            // m_stack, not only on top.
            if (Singleton<UserDataManager>.Instance.getIsFirstGame())
            {
                return null;
            }
            if (!GetUI(UIType.UI_Start))
            {
                return null;
            }

            // Uses the same prefab as UI_QualifyInfo but records a different type, so the two can
            // be told apart in the stack.
            GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/QualifyingInfoPanel") as GameObject);

            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
        case UIType.UI_BuyHeroActivities:
        {
            if (!check(_type))
            {
                return null;
            }
            if (Singleton<UserDataManager>.Instance.getIsFirstGame())
            {
                return null;
            }
            // Allowed only when at least one of the start, skin or hero selection panels is
            // present anywhere in m_stack.
            if (!GetUI(UIType.UI_Start) && !GetUI(UIType.UI_ChooseSkinPanel) && !GetUI(UIType.UI_ChooseHeroPanel))
            {
                return null;
            }
            GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/ChristmasHeroPanel") as GameObject);

            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
        case UIType.UI_SevenLoginActivity:
        {
            if (!check(_type))
            {
                return null;
            }
            GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/ContinuousLoginPanel") as GameObject);

            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
        case UIType.UI_ChristmasPanel:
        {
            if (!check(_type))
            {
                return null;
            }
            GameObject go; 
            // When GetChannel returns 8, the _hw variant of the prefab is loaded; every other
            // channel value gets the default prefab.
            if (NetForNotice.Instance.GetChannel() == 8)
                go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/ChristmasPanel_hw") as GameObject);
            else
                go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/ChristmasPanel") as GameObject);

            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
        case UIType.UI_TheatrePanel:
        {
            if (!check(_type))
            {
                return null;
            }
            GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/TheatrePanel") as GameObject);

            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
            case UIType.UI_OneDollarPanel:
            {
                if (!check(_type))
                {
                    return null;
                }
                GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/YiYuanPanel") as GameObject);

                bi = new UIClass();
                bi.type = _type;
                bi.obj = go;
                m_stack.Push(bi);
            }
                break;
        case UIType.UI_BuyHeroPanel:
        {
            if (!check(_type))
            {
                return null;
            }
            GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/LimitedtimeSalePanel") as GameObject);

            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
        case UIType.UI_NewPlayerPanel:
        {
            if (!check(_type))
            {
                return null;
            }
            GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/ViewNewPlayerCardPanel") as GameObject);

            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
        case UIType.UI_DoubleDenierPanel:
        {
            if (!check(_type))
            {
                return null;
            }
            GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/ActivityPanel") as GameObject);

            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;
        case UIType.UI_ActivityEggPanel:
        {
            if (!check(_type))
            {
                return null;
            }

            GameObject go = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/ViewEggActivityPanel") as GameObject);

            bi = new UIClass();
            bi.type = _type;
            bi.obj = go;
            m_stack.Push(bi);
        }
        break;

        }
		// bi is null here only for a case that builds nothing or for a type with no case. Every
		// guard rejection has already returned.
		if (bi != null)
		{
        	return bi;
    	}
		else
		{
			return null;
		}
	}
	
	/// <summary>
	/// Returns false only when m_stack is non-empty and its top entry has the given type. An empty
	/// stack always passes.
	/// </summary>
	private static bool check(UIType type)
	{
		if (m_stack.Count > 0)
		{
			UIClass cur = m_stack.Peek();
			if (cur.type == type)		return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Returns UIType.UI_Null on an empty stack, so callers need no separate count check.
	/// </summary>
	public static UIType GetStackTopUIType()
	{
		if (m_stack.Count > 0)
		{
			return m_stack.Peek().type;
		}
		else
		{
			return UIType.UI_Null;
		}
	}
	
	/// <summary>
	/// Stack.ToArray lists entries from top to bottom, so this returns the GameObject of the most
	/// recently pushed match. It returns null when the type is absent. It also returns null when
	/// the matching object has been destroyed, because Unity's overloaded null check treats a
	/// destroyed object as null.
	/// </summary>
	public static GameObject GetUI(UIType type)
	{
		UIClass[] uI = m_stack.ToArray();
		foreach (UIClass ui in uI)
		{
			if(ui != null && ui.type == type)
				return ui.obj;
		}
        return null;
	}
	
	/// <summary>
	/// Calls PopUI until m_stack is empty, so each panel is destroyed in order from top to bottom.
	/// message_stack and loadObject are left untouched.
	/// </summary>
	public static  void PopAll()
	{
		Debugger.Log("***&&&PopAll");
		while (m_stack.Count > 0)
		{
			PopUI();
		}
	}

    /// <summary>
    /// Does nothing on an empty stack. Otherwise it destroys only the top panel's GameObject.
    /// </summary>
    public static void PopUI()
	{
		if (m_stack.Count > 0)
		{
            UIClass cur = m_stack.Pop();
			Debugger.Log("***&&&PopUI type is " + cur.GetType());
			GameObject.Destroy(cur.obj);
		}
		
	}


    /// <summary>
    /// Removes only the topmost entry of the given type and keeps every other entry in its original
    /// order. Example: with a stack of A, B, C from top to bottom, RemoveUI(B) moves A into temp,
    /// destroys B, then pushes A back, leaving A, C. If no entry matches, every entry moves to temp
    /// and back, so the stack is unchanged.
    /// </summary>
    public static void RemoveUI(UIType type)
    {
        Stack<UIClass> temp = new Stack<UIClass>();
        while (m_stack.Count > 0)
        {
            UIClass cur = m_stack.Pop();
            if(cur.type == type)
            {
                GameObject.Destroy(cur.obj);
                break;
            }
            else
            {
                temp.Push(cur);
            }
           
        }
        // temp holds the entries in reversed order, so popping it back restores the original
        // order.
        while (temp.Count > 0)
        {
            UIClass cur = temp.Pop();
            m_stack.Push(cur);
        }
    }

    /// <summary>
    /// Pops and destroys every panel above the first match as well as the match itself. Example:
    /// with A, B, C from top to bottom, PopUI(B) destroys A and B and leaves C. If the type is not
    /// present, the loop empties the whole stack, so this can act like PopAll.
    /// </summary>
    public static void PopUI(UIType type)
    {
        while (m_stack.Count > 0)
        {
            bool isOK = false;
            UIClass cur = m_stack.Pop();

            if (cur.type == type)
            {
                isOK = true;
            }

            GameObject.Destroy(cur.obj);

            // The match's own GameObject is destroyed before the loop stops, so the target panel
            // is closed along with everything above it.
            if (isOK)   break;
     
        }
    }
     /// <summary>
     /// Same top-first search as GetUI, but over message_stack.
     /// </summary>
     public static GameObject GetMessageUI(UIType type)
	{
		UIClass[] uI = message_stack.ToArray();
		foreach (UIClass ui in uI)
		{
			if(ui != null && ui.type == type)
				return ui.obj;
		}
		return null;
	}
	/// <summary>
	/// Removes and destroys only the top message tip. A null entry is popped without anything being
	/// destroyed.
	/// </summary>
	public static void PopMessageUI()
	{
		if (message_stack.Count > 0)
		{
			UIClass cur = message_stack.Pop();
			if (cur != null) {
				Debugger.Log("***&&&PopUI type is " + cur.GetType());
				GameObject.Destroy(cur.obj);
			}
		}
	}
	/// <summary>
	/// Forwards the request type to the loading panel's LoadingPanelManager. It does nothing when
	/// no loading panel exists or the component is missing.
	/// </summary>
	public static void setLoadingResquestType( string type)
	{
		if(loadObject)
		{
			LoadingPanelManager loading = loadObject.gameObject.GetComponent<LoadingPanelManager>();
			if(loading)
			{
				loading.setResquestType (type);
			}
		}
	}
	public static void setLoadingResquestResult( string result)
	{
	}
	/// <summary>
	/// Forwards an error code in the same way, with the same silent no-op when the panel or its
	/// component is absent.
	/// </summary>
	public static void setLoadingResquestErrorCode( string errorCode)
	{
		if(loadObject)
		{
			LoadingPanelManager loading = loadObject.gameObject.GetComponent<LoadingPanelManager>();
			if(loading)
			{
				loading.setResquestErrorCode(errorCode);
			}
		}
	}
	/// <summary>
	/// Creating the panel when one already exists, or hiding it when none exists, returns early.
	/// This keeps at most one loading panel alive.
	/// </summary>
	public static void showLoading( bool show)
	{
		if(show)
		{
			if(loadObject)
			{
				return;
			}
			loadObject = NGUITools.AddChild(GameValues.Instance.UIRoot, Resources.Load("UIPanels/LoadingPanel") as GameObject);
			Vector3 temp = loadObject.transform.localPosition;
			// Only the local z is changed, to -1000; the x and y that AddChild gave the panel are
			// kept.
			temp.z = -1000;
			loadObject.transform.localPosition = temp;
		}
		else
		{
			if(!loadObject)
			{
				return;
			}
			// loadObject is not set to null here. IsLoading and the checks above rely on Unity
			// reporting the destroyed object as null once the destroy has taken effect.
			GameObject.Destroy(loadObject);
		}
	}

    /// <summary>
    /// Replaces only the red channel, setting it to 50/255, about 0.196, and keeps green and blue.
    /// The three-argument Color constructor sets alpha to 1, so any transparency the sprite had is
    /// lost. Example: (1, 0.8, 0.6, 0.5) becomes (0.196, 0.8, 0.6, 1).
    /// </summary>
    public static void SetSpriteGray(UISprite sprite)
    {
        Color temp = sprite.color;
        temp = new Color((float)50 / 255, temp.g, temp.b);
        sprite.color = temp;
    }
}
