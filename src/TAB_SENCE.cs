/// <summary>
/// Where an inner-promotion tab was shown, for the tab report.
/// </summary>
public enum TAB_SENCE
{
    SENCE_FAMILY = 0,
    SENCE_SETTING = 1,
}
