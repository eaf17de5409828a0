using UnityEngine;

/// <summary>
/// Debug panel that shows one log string and destroys itself on close.
/// </summary>
public class TestPanelManager : MonoBehaviour {

	public UILabel label;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnCloseButton(){
		Destroy(gameObject);
	}

	public void Log(string log){
		label.text = log;
	}
}
