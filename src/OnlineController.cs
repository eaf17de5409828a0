/*
 * Binds a UIToggle to the online setting. Start seeds the toggle from NativeDataManager, and
 * onClick copies a changed value into GameValues.OnNet and NativeDataManager, ignoring clicks that
 * leave it unchanged.
 */
using UnityEngine;

public class OnlineController : MonoBehaviour {

	private UIToggle m_UIToggle;
	void Start () {	
		m_UIToggle = GetComponent<UIToggle>();
		m_UIToggle.startsActive = Singleton<NativeDataManager>.Instance.getOnline();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void onClick()
	{
		if (Singleton<GameValues>.Instance.OnNet == m_UIToggle.value) {
			return;
		} else {
			Singleton<GameValues>.Instance.OnNet = m_UIToggle.value;
		}

		Singleton<NativeDataManager>.Instance.setOnline(Singleton<GameValues>.Instance.OnNet);
	}
}
