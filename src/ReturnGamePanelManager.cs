/*
 * Runs the panel that offers a way back into a running match. On start it sets localized texts;
 * outside qualifying mode it also resets the stored 5v5 start time to 0 and sends an event by id.
 * Clicking either restarts qualifying polling or asks Team5v5Manager for reconnection or return.
 */
using UnityEngine;

public class ReturnGamePanelManager : MonoBehaviour {
    public UILabel labelInfo;
    public UILabel labelBtn;
    public UIButton btnReturn;

    void Start()
    {
        initUI();
    }

    private void initUI()
    {
        if (GameLogic.ModeManager.getModeType() == EModeType.eQualifying)
        {        	         
        }
        else
        {
			Singleton<NativeDataManager>.Instance.set5V5StartGameTime(0);
            UmengUtils.m_builder.SendMessageByID(GAEventType.BACK_IN_GAME_5v5);
        }

        labelInfo.text = Singleton<LanguageManager>.Instance.getLanguageByTID("exit_relink");
        labelBtn.text =  Singleton<LanguageManager>.Instance.getLanguageByTID("back_game_tips");
    }

    public void onReturnBtnClick()
    {
		if(GameLogic.ModeManager.getModeType() == EModeType.eQualifying){
            if (Singleton<QualifyingDataManager>.Instance.CurClientStatus != Qualifying.QualifyingClientStatus.GAMING)
            {
                UIManager.PopUI();
            }
            Singleton<QualifyingPollingStatusProxy>.Instance.StartPolling();
		}else{
            // While still in game, only reconnection is requested, and the panel stays open.
            if (Singleton<TempNetData>.Instance.gameState == GameState.E_Game_In_Game)
            {
                Singleton<Team5v5Manager>.Instance.reconnectionRequest();
                return;
            }

            UIManager.PopUI();
			Singleton<Team5v5Manager>.Instance.returnGameRequest();
		}
    }
}
