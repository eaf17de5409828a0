/// <summary>
/// Keys 0–8 naming coroutine categories, such as audio or delayed view opening.
/// </summary>
public enum CoroutineManagerType
{
    AUDIO = 0,
    DOPATH_COMPLETE = 1,
    GUIDE_PROMPT = 2,
    DELAY_OPEN_VIEW = 3,
    DELAY_FINISHED_HMOVE = 4,
    SHAREVIEWMODULE = 5,
    UPDATE_TIME_SCALE = 6,
    DESTORY_LINE = 7,
    FEEDBACK = 8
}
