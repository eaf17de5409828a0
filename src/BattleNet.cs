using LitJson;

/// <summary>What the player does in an online battle, sent on the battle socket.</summary>
public class BattleNet : Singleton<BattleNet>
{
    private int m_nRoomId;

    public void setRoomId(int roomId)
    {
        m_nRoomId = roomId;
    }

    /// <summary>
    /// Sends where the player's hero stands (z is sent as y), once messages may be sent and as
    /// often as GzNetLogic lets uploads through.
    /// </summary>
    public void requestUpMove(long entityId, float x, float z)
    {
        if (!Singleton<BattleStartNet>.Instance.isCanSendMsg || !GzNetLogic.Instance().LogicUpdate())
        {
            return;
        }
        JsonData msg = new JsonData();
        msg["type"] = "move";
        msg["roomId"] = m_nRoomId;
        msg["entityId"] = entityId;
        msg["x"] = (double)x;
        msg["y"] = (double)z;
        Singleton<NetManager>.Instance.sendSocket(msg);
    }
}
