/// <summary>One award of a notice: its id, type, text and status (1: claimed).</summary>
public class AnnounceActiveType
{
    public int id;
    public int type;
    public int status;
    public string docName;
}
