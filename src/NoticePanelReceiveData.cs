/// <summary>
/// The answer to HttpTaskType_NewNoticeReward: code 0 with what was given, 500/502 with the
/// award's id in message (already claimed / not claimable), 501 expired.
/// </summary>
public class NoticePanelReceiveData : ServerDataBaseContent
{
    public class Reward
    {
        public int actBussId;
        public int coin;
        public int diamond;
    }

    public Reward data;
}
