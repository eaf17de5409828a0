/// <summary>
/// 影子的类型
/// </summary>
public enum DICT_TYPE
{
    /// <summary>
    /// The order down, up, left, right is not the same as EDirectionState.
    /// </summary>
    DT_DOWN = 0,
    DT_UP = 1,
    DT_LEFT = 2,
    DT_RIGHT = 3,

}
