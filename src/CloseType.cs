/// <summary>
/// Close reasons numbered from 1: none, pause, exit game, or failed reconnect.
/// </summary>
public enum CloseType
{
    E_Type_None = 1,
    E_Type_Pause = 2,
    E_Type_Exit_Game = 3,
    E_Type_ReCon_Fail = 4,
}
