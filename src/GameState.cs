/// <summary>
/// Where the session is: none, in the lobby, matching, or in a match.
/// </summary>
public enum GameState
{
    E_Game_Node = 0,
    E_Game_In_Start = 1,
    E_Game_Paring = 2,
    E_Game_In_Game = 3,
}
