/// <summary>
/// The value kind of a GzProcessItem.
/// </summary>
public enum GZP_Type
{
    T_NULL = 0,
    T_INT = 1,
    T_BOOL = 2,
}
