/// <summary>
/// A mail's status from the server: 0 unread, its reward not collected; 1 read and collected.
/// </summary>
public enum EMSTATUS
{
    GETED = 1,
}
