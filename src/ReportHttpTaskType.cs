/// <summary>The requests whose delay is reported; the number is sent as the report's code.</summary>
public enum ReportHttpTaskType
{
    HttpTaskType_REGISTER = 1,
    HttpTaskType_Config,
    HttpTaskType_SyncData,
    HttpTaskType_BattleResult,
    HttpTaskType_OperateDiamond,
    HttpTaskType_FirstCharge,
    HttpTaskType_Marquee,
    HttpTaskType_BattleRoyale,
    HttpTaskType_GetVedioCountDown,
}
