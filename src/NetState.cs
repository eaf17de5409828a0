/// <summary>State of the battle socket.</summary>
public enum NetState
{
    E_Connent_None,
    E_Connenting,
    E_Connent_Success,
    E_Connent_Fail,
}
