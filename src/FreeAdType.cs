/// <summary>
/// The store's free-video button: no video, a video to watch, the countdown to the next one, or
/// no network. Only SEEVEDIO plays an ad, so the default is NOVEDIO.
/// </summary>
public enum FreeAdType
{
    UI_TYPE_NOVEDIO = 0,
    UI_TYPE_SEEVEDIO = 1,
    UI_TYPE_COUNTDOWN = 2,
    UI_TYPE_NETFAIL = 3,
}
