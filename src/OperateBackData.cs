/// <summary>
/// The data of an OperateDiamond answer: the operation it answers, its result (0 done, -1 not
/// enough diamonds, other: refused), the balances after it, the product bought and the server's
/// time in ms.
/// </summary>
public class OperateBackData
{
    public int operateType;
    public int op_code;
    public int diamond;
    public int coin;
    public string pid = string.Empty;
    public long utc;
}
