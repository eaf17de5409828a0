/// <summary>A batch of battle socket samples sent with HttpTaskType_Report_Websocket.</summary>
public class ReportWebSocketContent : Serialize
{
    public WebSocketDelayData[] list;
}
