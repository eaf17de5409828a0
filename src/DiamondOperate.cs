/// <summary>The answer to HttpTaskType_OperateDiamond.</summary>
public class DiamondOperate : ServerDataBaseContent
{
    public OperateBackData data;
}
