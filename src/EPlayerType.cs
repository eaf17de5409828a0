/// <summary>
/// Who drives a PlayerEvent; the default is the local player.
/// </summary>
public enum EPlayerType
{
    ePlayer = 0,
    eAI = 1,
}
