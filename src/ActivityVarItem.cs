/// <summary>
/// Plain data holder pairing an activity id with two activation flags.
/// </summary>
public class ActivityVarItem
{
    public int ActivityId;

    public int IsActive;

    public int exchangeIsActive;
}
