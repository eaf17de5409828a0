using UnityEngine;

/// <summary>
/// Builds a debug text describing whether health and experience are server-calculated.
/// </summary>
public class GzGameBattleMessage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	 	
	}


    public string getGameBattleMessage() {
        StringBuffer sb = new StringBuffer();
        // The message notes that offline mode always calculates on the client, whatever this flag
        // says.
        sb.append("血、经验是否由服务器计算" + Singleton<GameValues>.Instance.isUpdateNetFood + "注意 无论该值如何 离线模式时肯定由客户端计算");
        return sb.getMessage();
    }
}
