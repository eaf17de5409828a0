/// <summary>A batch of HTTP delay samples sent with HttpTaskType_Report_Http.</summary>
public class ReportHttpContent : Serialize
{
    public HttpDelayData[] list;
}
