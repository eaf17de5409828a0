/*
 * Checks a release build's debug and SDK settings at startup and lists each mismatch on a label,
 * which stays hidden when nothing is found. Awake looks up a GameObject named Reporter before
 * Start runs, and Start compares static flags from other classes against expected values held in
 * private fields.
 */
using UnityEngine;

public class TestPackage : MonoBehaviour {

	private GameObject Reporter;
	/// <summary>
	/// These private fields are not serialized, so each keeps its default false, and that false is
	/// the expected value of the flag it is compared with.
	/// </summary>
	private bool debuggerIfLog;
	private bool gzlogLogTalkingData;
	private bool gzDebugTestTrue;
	public UILabel testPackage;
	private bool GzDebugTEST_CAN_CREATE_NEW_ID;
	private bool haveError = false;
	private bool yomobTest;
	/// <summary>
	/// Release key value; Start reports an error whenever FentaRel.TK_KEY differs from it.
	/// </summary>
	private string calviVioKey = "YOUR_TALKINGDATA_APP_ID_RELEASE";
	private bool FentaRelUseTalkingData = true;
	void Awake()
	{
		Reporter = GameObject.Find ("Reporter");
	}

	void Start ()
	{
		if (FentaRel.TK_KEY != calviVioKey) {
			testPackage.text += "有错:李四账号有误\n";
			haveError = true;
		}	
		if (Reporter != null) {
			testPackage.text += "有错:reporter没删除\n";
			haveError = true;
		}
		if (debuggerIfLog != Debugger.ifLog) {
			testPackage.text += "有错:debuggeriflog没关\n";
			haveError = true;
		}
		if (gzlogLogTalkingData) {
			testPackage.text += "有错:talkingdata输出开关没关\n";
			haveError = true;
		}
		if ( gzDebugTestTrue != GzDebug.TEST_TRUE ) {
			testPackage.text += "有错:gzDebugTEST_TRUE没关\n";
			haveError = true;
		}
		if ( !FentaRelUseTalkingData ) {
			testPackage.text += "有错:fentarel useTalkingdata发送事件没开\n";
			haveError = true;
		}
		if ( GzDebugTEST_CAN_CREATE_NEW_ID ) {
			testPackage.text += "有错:GzDebugTEST_CAN_CREATE_NEW_ID没关\n";
			haveError = true;
		}
		if ( yomobTest != YOMOB_Manager.isTest ) {
			testPackage.text += "有错:yomob istest没关\n";
			haveError = true;
		}
		testPackage.gameObject.SetActive (haveError);
	}
}
