public enum TipsType
{
    /// <summary>
    /// An unset TipsType is 0, so it means SINGLE_BUTTON.
    /// </summary>
    SINGLE_BUTTON = 0,
    DOUBLE_BUTTON = 1,
}
