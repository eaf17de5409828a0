/*
 * Debug-only toggle, hidden at start unless Debugger.ifShowSkill is set. Each click shows or hides
 * the input object and switches the label caption to match.
 */
using UnityEngine;

public class UITestMissButton : MonoBehaviour {

	[SerializeField]
	private UIButton button;

	[SerializeField]
	private UILabel label;

	[SerializeField]
	private GameObject input;

	// Use this for initialization
	void Start () {
		if(!Debugger.ifShowSkill){
			this.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void buttoncallback(){
		if(input.activeSelf){
			input.SetActive(false);
			label.text = "显示";
		}else{
			input.SetActive(true);
			label.text = "隐藏";
		}
	}
}
