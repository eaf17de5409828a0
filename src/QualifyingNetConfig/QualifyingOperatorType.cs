namespace QualifyingNetConfig
{
    /// <summary>Why a team's match is cancelled, sent as "operatorType" and echoed in the answer.</summary>
    public enum QualifyingOperatorType
    {
        EXIST = 1,
    }
}
