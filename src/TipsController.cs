/*
 * Fills a tip banner with either a defeat message or a skill description, and sizes the background
 * sprite to the label width plus addwidth. setDefeated or setSkill records in type which message
 * was shown, and onFinish uses it to dispatch the matching skill or defeat event.
 */
using UnityEngine;

public class TipsController : MonoBehaviour {

	public UILabel label;
	public UILabel label1;
	public UISprite sprite;

	private int type; 			//1:skill type 2:defeat type

	private float destroyTime = 5f;
	private float fadeOutTime = 0.5f;

	private int addwidth = 220;

	void Start () {
	}

	public void setDefeated(string name1,string name2){
		type = 2;
		// With no player, it fires the finish event at once and makes the label fully transparent.
		// Otherwise a name1 equal to the player's transform name means the player defeated name2.
		if(!Singleton<GameValues>.Instance.player){
			onFinish();
			label.color = new Color(0,0,0,0);
			return ;
		}
		if(name1 == Singleton<GameValues>.Instance.player.transform.name){
			label.text = Singleton<LanguageManager>.Instance.getLanguageByTID("you_defeat") + " [1abcf1]"+name2 + "[-]";
		}else{
			label.text = "[1abcf1]"+name2 + "[-] "+Singleton<LanguageManager>.Instance.getLanguageByTID("defeat_you");
		}
		sprite.width = label.width + addwidth;
	}

	public void setSkill(int skillId){
		// Unknown or null skills return early and leave type unchanged.
		if(!Singleton<SkillManager>.Instance.m_SkillList.ContainsKey(skillId)) return;
		SkillData skillData = Singleton<SkillManager>.Instance.m_SkillList[skillId];
		if(skillData == null) return;
		type = 1;
		int contentId = Singleton<SkillManager>.Instance.m_SkillList[skillId].ContentID;
		string des = Singleton<LanguageManager>.Instance.getLanguageByTID ("skill_content_des_"+contentId);
		// An empty description sends its key to TestManager.showLog.
		if(des == string.Empty) Singleton<TestManager>.Instance.showLog ("skill_content_des_"+contentId);
		label.text = des;
		
		// Text wider than 60% of the screen is cut by the width ratio. A 900-wide label on a
		// 1000-wide screen gives n = 1.5, so a 30-character text keeps 20 characters here and
		// moves 10 to label1. The width is measured before the title prefix is added.
		if(label.width > GameConfigs.width*0.6f ){
			float n = label.width/(GameConfigs.width*0.6f);
			int m = (int)(des.Length / n);
			label1 = transform.Find("Label").GetComponent<UILabel>();
			label1.gameObject.SetActive(true);
			string eliminate = des.Substring(0,m);
			string content1 = des.Substring(m);
			label.text = "[1abcf1]"+Singleton<LanguageManager>.Instance.getLanguageByTID ("skill_content_title_"+contentId) + "[-]:" + eliminate;
			label1.text = content1;
			sprite.width = label.width + addwidth;
			sprite.height = 59;
		}else{
			label.text = "[1abcf1]"+Singleton<LanguageManager>.Instance.getLanguageByTID ("skill_content_title_"+contentId)+ "[-]:" + des;
			sprite.width = label.width + addwidth;
		}
	}

	public void onFinish(){
		// Any type other than 1, including the default 0, sends the defeat event.
		if(type == 1){
			EventDispatcher.instance.InvokeEvent(EventNameList.eEventTipsSkill,null);
		}else{
			EventDispatcher.instance.InvokeEvent(EventNameList.eEventTipsDefeat,null);
		}
	}


	// Update is called once per frame
	void Update () {
	
	}
}
