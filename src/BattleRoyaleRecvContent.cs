using System.Collections.Generic;

/// <summary>
/// The answer to HttpTaskType_BattleRoyale: the queue's state (0 not started, 1 matching,
/// 2 timed out, 3 matched) and the players in it.
/// </summary>
public class BattleRoyaleRecvContent : ServerDataBaseContent
{
    public class Queue
    {
        public int state;
        public List<BattleRoyaleMemberData> team;
    }

    public Queue data;
}
