/// <summary>
/// The account sync with the server. NoSynchronized, UnSynchronized and UNUPLOADED all mean the
/// local data has not reached the server yet; it is the state before the first sync and after a
/// failed one.
/// </summary>
public enum UserSynchroizedType
{
    NoSynchronized = 0,
    UnSynchronized = NoSynchronized,
    UNUPLOADED = NoSynchronized,
    SynchronizedIng = 1,
    SynchronizedFinish = 2,
}
