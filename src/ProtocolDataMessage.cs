using UnityEngine;

/// <summary>
/// 协议消息打印
/// </summary>
public class ProtocolDataMessage : MonoBehaviour {

    public bool printFlag = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // A one-shot trigger set in the Inspector, cleared before printing so the report is logged
        // once.
        if (printFlag)
        {

            printFlag = false;
            ProtocolDataManage.printMessage();
        }
	}
}
