// Stand-in for the TalkingData SDK's TDGAAccount (the SDK can't be had here): logs and sends nothing.
using UnityEngine;

public class TDGAAccount
{
    readonly string accountId;

    TDGAAccount(string accountId) { this.accountId = accountId; }

    public static TDGAAccount SetAccount(string accountId)
    {
        Debug.Log("TalkingData account " + accountId);
        return new TDGAAccount(accountId);
    }

    public void SetGameServer(string gameServer) { Debug.Log("TalkingData account " + accountId + " server " + gameServer); }
}
