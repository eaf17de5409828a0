/// <summary>
/// The team tips' free-video button, with the same states as FreeAdType.
/// </summary>
public enum storeFreeAdType
{
    UI_TYPE_NOVEDIO = 0,
    UI_TYPE_SEEVEDIO = 1,
    UI_TYPE_COUNTDOWN = 2,
    UI_TYPE_NETFAIL = 3,
}
