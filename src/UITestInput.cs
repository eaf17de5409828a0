/*
 * Debug-only skill input, hidden at start unless Debugger.ifShowSkill is set. The button callback
 * parses the typed text as an integer skill id and switches the shared skill controller to it.
 */
using UnityEngine;

public class UITestInput : MonoBehaviour {

	[SerializeField]
	private UIInput input;

	// Use this for initialization
	void Start () {
		if(!Debugger.ifShowSkill){
			this.gameObject.SetActive(false);
		}

		input.characterLimit = 40;
	}

	
	// Update is called once per frame
	void Update () {
	
	}

	public void buttoncallback(){
		if(Singleton<GameValues>.Instance.m_skillController != null){
			string a = input.value;
			int id = -1;
			if(int.TryParse(a,out id)){
				Singleton<GameValues>.Instance.m_skillController.switchSkillType (id, ELearnSkillType.eLevel, false);
			}else{

			}

			// The box is cleared even when parsing fails, so a non-numeric entry is simply
			// discarded.
			input.value = string.Empty;
		}
	}
}
