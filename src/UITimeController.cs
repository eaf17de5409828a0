/*
 * Runs the in-room HUD countdowns: a match clock for online rooms and a short death countdown.
 * startTime and startTimeOnline derive the remaining seconds from the room's create and enter
 * times, then tick updateTime once a second through InvokeRepeating. startDeadTime and
 * start5V5DeadTime tick updateDeadTime down from DEADTIME; at 0 it clears the match objects and
 * sets isDeadTimeEnd. EndTime cancels both tickers and hides the HUD. On Start the component
 * registers itself with GameLogic and fits its widgets to the screen.
 */
using UnityEngine;

public class UITimeController : MonoBehaviour {

    [Header("左上角 房间倒计时")]
	[SerializeField]
	private UILabel Label_time;

    [Header("房间倒计时背景图")]
	[SerializeField]
	private GameObject Time_BG;

	[Header("死亡倒计时背景")]
	[SerializeField]
	private GameObject DeadTime_BG;

	[SerializeField][Header("死亡倒计时")]
	private UILabel Label_DeadTime;

	[Header("重生倒计时")]
	public UILabel Label_revive;

	/// <summary>
	/// Room length in seconds; startTimeOnline counts down from it.
	/// </summary>
	public static int TIME = 30;

	/// <summary>
	/// Death countdown length in seconds, copied into deadtime at each start.
	/// </summary>
	private static int DEADTIME = 5;

	/// <summary>
	/// Set once the death countdown finishes; nothing in this class resets it.
	/// </summary>
	public bool isDeadTimeEnd = false;

	public GameObject TimeBg10Node;
	public UILabel Time10NodeLabel;
	public UILabel Time10LabelContent;

	/// <summary>
	/// Whole seconds left on the match clock; going below 0 ends the clock.
	/// </summary>
	private int time;

	private int deadtime = DEADTIME;

	void Start(){
		GameLogic.SetUITimeController (this);
		//游戏倒计时框适配Animation
		float scaleX = GameConfigs.width / 1280.0f;
		float scaleY = GameConfigs.height / 720.0f;
		float scale = Mathf.Min (scaleX, scaleY);
		// Anchors the clock to the top-left corner, inset by 135 and 5 design pixels times the
		// same scale.
		Time_BG.transform.localPosition = new Vector3(-GameConfigs.width/2 +135 * scale, GameConfigs.height/2 -5 * scale, 1);
        Time_BG.transform.localScale = Vector3.one * scale;
        DeadTime_BG.transform.localScale = Vector3.one * scale;

        TimeBg10Node.transform.localPosition = new Vector3(0, GameConfigs.height/2 - 120 * scale, 1);
        TimeBg10Node.transform.localScale = Vector3.one * scale;

        updateUILanguage ();
	}



	public void startTime () {
		// Offline games only hide the clock. The colour check below reads time after
		// startTimeOnline has replaced it.
		if(Singleton<GameValues>.Instance.OnNet){
			time = TIME;
			Debugger.Log("&&RoomTest&& startTimeOnline");
			startTimeOnline();
			if(time < 60 && time >= 0 && Label_time){
				Label_time.color = new Color(1.0f,0.0f,0.0f,1.0f);
			}
		}else{
			Time_BG.SetActive(false);
		}
	}
    

    public void startTimeOffline() {
        Time_BG.SetActive(false);
    }

	public void startTimeOnline(){
		Time_BG.SetActive(true);
        // Milliseconds elapsed between room creation and entry; negative values are clamped to 0.
        long time_diff=Singleton<TempNetData>.Instance.roomEnterTime-Singleton<TempNetData>.Instance.roomCreateTime;
		Debugger.Log("enterTime = "+ Singleton<TempNetData>.Instance.roomEnterTime + " createTime = "+ Singleton<TempNetData>.Instance.roomCreateTime+
		             "  time = "+ time_diff);
		if(time_diff < 0)
			time_diff = 0;
		// Worked example: 12500 ms elapsed gives 12.5 s, and 30 - 12.5 = 17.5. So time becomes 17,
		// the first tick comes after 0.5 s, and later ticks are 1 s apart.
		float timediff = time_diff / (float)1000;
		// If more than TIME seconds have elapsed, the room is over: the temp room data is cleared
		// and no clock starts.
		if(timediff > TIME){
			Debugger.Log("&&RoomTest&&   房间已经关闭");
			Singleton<TempNetData>.Instance.clear();
			Time_BG.SetActive(false);
            return;
		}
		float times = TIME - timediff;
		int timesInt = (int)(times);
		Debugger.Log ("&&RoomTest&& roomEnterTime = " + Singleton<TempNetData>.Instance.roomEnterTime + "  roomTime = " + Singleton<TempNetData>.Instance.roomCreateTime);
		Debugger.Log("roomTime "+ timediff+"  lastTime " + times);
		float firstTime = times - timesInt;
		time = timesInt;
		Debugger.Log("time "+time+" lastTimeInt  "+timesInt);
		Label_time.text = getTimeString(time);
		// With no elapsed time firstTime would be 0, so it is set to a full second to keep the
		// first tick from firing at once.
		if(time_diff == 0){
			firstTime = 1.0f;
		}
		// Cancelling first keeps repeated starts from stacking two tickers.
		CancelInvoke("updateTime");
		InvokeRepeating("updateTime", firstTime, 1);
	}

	public void EndTime(){
		Debugger.Log ("EndTime");
		CancelInvoke ("updateTime");
		CancelInvoke ("updateDeadTime");
        Time_BG.SetActive (false);
        DeadTime_BG.SetActive (false);

        if (TimeBg10Node) {
            TimeBg10Node.SetActive(false);
        }

        if (Label_time) {
			Label_time.color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
	}
	public void  endTimeButServerNoFlagdeal()
	{      
		 // Also invoked by name 3 s after the clock runs out, so cancelling here drops any pending
		 // delayed call. The game ends only when online, in a limited mode, still in game and
		 // getTimeTriaEnd() is 2.
		 CancelInvoke("endTimeButServerNoFlagdeal");
		if(Singleton<GameValues>.Instance.OnNet && GameLogic.ModeManager.getModeLimited() &&Singleton<TempNetData>.Instance.isInGame){
			if(Singleton<NetDataCache>.Instance.getTimeTriaEnd() == 2){
				if(GameLogic.ModeManager.getModeType() == EModeType.eOneLimited){
					GameConfigs.showSingleLimitedResultView(GameConfigs.GameOverType.GameOver);
				}else{
					GameConfigs.RoomNetTimeOver(GameConfigs.GameOverType.GameOver);
				}
				
			}
		}
	}

	/// <summary>
	/// Starts the death countdown without checking the match time.
	/// </summary>
	public void start5V5DeadTime(){
		deadtime = DEADTIME;
		Singleton<GuideManager>.Instance.removeChooseSkillLabel ();
		Singleton<SkillManager>.Instance.SkillObject.SetActive (false);
		DeadTime_BG.SetActive (true);
		Label_DeadTime.text = deadtime.ToString ();
		// First tick after 1 s, then every second; updateDeadTime cancels itself at 0.
		InvokeRepeating ("updateDeadTime", 1, 1);
	}


	public void startDeadTime(){
        // With under 10 s left there is no countdown. Both tickers stop, the HUD hides and the
        // game-end check runs at once.
        if (time < 10) {
            CancelInvoke("updateTime");
            CancelInvoke("updateDeadTime");
            Time_BG.SetActive(false);
            DeadTime_BG.SetActive(false);
            if (TimeBg10Node) {
                TimeBg10Node.SetActive(false);
            }

            if (Label_time) {
                Label_time.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
            Debugger.Log("EndTime Invoke endTimeButServerNoFlagdeal");
            endTimeButServerNoFlagdeal();
            return;
        }

		deadtime = DEADTIME;
		Debugger.Log ("&&RoomTest&& startDeadTime 1");
        Debugger.Log ("&&RoomTest&& startDeadTime 2");
        Singleton<GuideManager>.Instance.removeChooseSkillLabel ();
		Singleton<SkillManager>.Instance.SkillObject.SetActive (false);
		DeadTime_BG.SetActive (true);
		Label_DeadTime.text = deadtime.ToString ();
		InvokeRepeating ("updateDeadTime", 1, 1);
		Debugger.Log ("&&RoomTest&& startDeadTime 3");
	}

	private void updateTime(){
		time --;
		if (time < 0) {
			Debugger.Log("&&RoomTest&& updateTime");
			EndTime();
			if(Singleton<GameValues>.Instance.OnNet && GameLogic.ModeManager.getModeLimited() &&Singleton<TempNetData>.Instance.isInGame){

				if(Singleton<NetDataCache>.Instance.getTimeTriaEnd() == 2){
					Debugger.Log("EndTime Invoke endTimeButServerNoFlagdeal");
					// Waits 3 s before the end check, which does nothing unless the same
					// conditions still hold then.
					Invoke ("endTimeButServerNoFlagdeal",3);
				}
			}
			return;
		}
		if(time < 60 && time >= 0 && Label_time){
			Label_time.color = new Color(1.0f,0.0f,0.0f,1.0f);
		}

		// In the final 10 s (10 down to 0) a separate banner shows the same mm:ss text.
		if (time <= 10 && time >= 0 && Time10NodeLabel && TimeBg10Node) {
			if (!TimeBg10Node.activeSelf) {
				TimeBg10Node.SetActive (true);
				Time10NodeLabel.gameObject.SetActive (true);
			}

			if (Time10NodeLabel) {
				Time10NodeLabel.text =  getTimeString(time);
			}
		}
		Label_time.text = getTimeString(time);
	}

	private void updateDeadTime(){
		deadtime --;
		// Starting from 5, the label shows 4, 3, 2 and 1; the fifth tick reaches 0 and tears down
		// instead of showing 0.
		if (deadtime <= 0) {
			CancelInvoke ("updateDeadTime");
			DeadTime_BG.SetActive (false);
			Singleton<NetDataCache>.Instance.clearNetData ();
			Singleton<FoodsManager>.Instance.reset();
			Singleton<EnemyManager>.Instance.Clear();
			NGUITools.DestroyChildren(Singleton<GameValues>.Instance.AIObjects.transform);
			Singleton<BabyManager>.Instance.clear();
			//预知什么时候调用 倒计时结束时间
			Singleton<EnemyManager>.Instance.isShowingMachine = false;
			isDeadTimeEnd = true;
			Debugger.Log ("updateDeadTime     " + isDeadTimeEnd);
		}else{
			Label_DeadTime.text = deadtime.ToString ();
		}
	}

	/// <summary>
	/// Formats seconds as zero-padded mm:ss, for example 75 gives 01:15 and 9 gives 00:09.
	/// </summary>
	private string getTimeString(int _time){
		int ss = _time / 60;
		int sss = _time % 60;
		string time1 = (sss < 10) ? "0" + sss.ToString() : sss.ToString() ;
		string time2 = (ss < 10) ? "0" + ss.ToString() : ss.ToString() ;
		string time = time2 + ":" + time1 ;
		return time;
	}

    public void updateUILanguage() {
        Time10LabelContent.text = Singleton<LanguageManager>.Instance.getLanguageByTID("willend_des");
        // Label_revive is optional and skipped when unassigned.
        if (Label_revive!=null) {
            Label_revive.text = Singleton<LanguageManager>.Instance.getLanguageByTID("reborn_countdown");
        }
        
    }
}
