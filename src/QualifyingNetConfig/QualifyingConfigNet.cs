/*
 * Declares the message classes for qualifying server traffic: season rewards, team creation, match
 * start and cancel, status polling, settlement and the match request. Field names match the JSON
 * keys, as the season reward sample shows. Each reply type wraps its payload in a data field on
 * top of ServerDataBaseContent.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace QualifyingNetConfig
{
    /**
    新赛季消息{"code":0,"content":{"data":{"skin":"2021|1029","diamond":0,"score":22,"coin":0}},"msgTag":30021,"msgId":"b2JzMDM=ZGltZW5zaW9u","timeStamp":1653474818675}
    */
    /// <summary>
    /// 新赛季，时网络请求的实体对象日
    /// </summary>
    public class SeasonRewardBase : ServerDataBaseContent
    {
        public SeasonRewardData data;
    }

    /// <summary>
    /// 基本数据对象
    /// </summary>
    public class SeasonRewardData
    {
        public int coin;
        public int diamond;
        /// <summary>
        /// Skin ids joined by '|', as in "2021|1029".
        /// </summary>
        public string skin;
        public int score;
    }

    /// <summary>
    /// 排位创建队伍回应
    /// </summary>
public class CreateTeamBase : ServerDataBaseContent
{
    public CreateTeamData data;
}

public class CreateTeamData
{
    public string teamId;
    public int state;
    public int number;
    public int leaderUserId;
    public int roomType;
    public List<MembersData> members;
    public int score;
}

public class MembersData
{
    public int userId;
    public string nickName;
    public int skinId;
    public int status;
    public int inviteId;
}

//开始匹配回调
public class StartMatchTeamBase : ServerDataBaseContent
{
}

//取消匹配回调
public class CancelMatchTeamBase : ServerDataBaseContent
{
    public CancelMatchTeam data;
}

public class CancelMatchTeam
{
    public int operatorType;
}

//客户端主动轮询，接受所有状态的消息
public class PollingStatusBase : ServerDataBaseContent
{
    public QualifyingPollingStatusData data;
}

public class QualifyingPollingStatusData
{
    public int waitDiffTime;
    public int operatorType;
    public int status;

    public int playerCount;
    public string websocketUrl;
    public string networkCheckUrl;
    /// <summary>
    /// Carried as a string, not a number.
    /// </summary>
    public string framePerMilliseconds;


    /// <summary>
    /// Each entry carries a team id, its room and map, and its members.
    /// </summary>
    public List<QualifyingPollingStatus> dataList;
}

public class QualifyingPollingStatus
{
    public int leaderUserId;
    public int number;
    public int roomId;
    public int roomType;
    public int roomMapId;
    public int status;
    public string teamId;
    public List<MembersData> teamMembers;
}

public class QualifyingSettlementBase : ServerDataBaseContent
{
    public QualifyingSettlement data;
}

/// <summary>
/// 排位结算数据协议
/// </summary>
public class QualifyingSettlement
{
    public int coin;
    public int score;
}

public class QualifyingMatchInfo
{
    /// <summary>
    /// 玩家Id
    /// </summary>
    public int userId;
    /// <summary>
    /// 房间类型
    /// </summary>
    public int roomType;
    /// <summary>
    /// 匹配的类型 1 普通 2 排位
    /// </summary>
    public int pairType;
    /// <summary>
    /// 皮肤id
    /// </summary>
    public int skinId;
    //组队对战需要带上
    public string teamId;//队伍的id
}
}
