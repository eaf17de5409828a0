/// <summary>Starts an online match: pairing goes through the battle socket.</summary>
public class BattleStartNet : Singleton<BattleStartNet>
{
    /// <summary>Set once the match's heroes are made; the player's moves are sent only after.</summary>
    public bool isCanSendMsg = false;

    /// <summary>Asks the server for a match under this name, in the current mode.</summary>
    public void requestRegister(string nickName)
    {
        isCanSendMsg = false;
        Singleton<TempNetData>.Instance.nickName = nickName;
        Singleton<TempNetData>.Instance.gameState = GameState.E_Game_Paring;
        Singleton<NetManager>.Instance.onConnectSocket();
    }
}
