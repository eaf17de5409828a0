/// <summary>
/// Which button of a CommonTips was tapped.
/// </summary>
public enum TpisClickType
{
    LEFT_BUTTON = 0,
    CENTER_BUTTON = 1,
    RIGHT_BUTTON = 2,
}
