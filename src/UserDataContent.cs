/*
 * Plain data shapes for JSON exchanged with the game server: request bodies derive from Serialize
 * and are written by encode, while replies derive from ServerDataBaseContent and carry their
 * payload in a typed data field. Most classes are only fields whose names must match the JSON keys
 * exactly, so renaming a field changes the wire format. A few add client-side logic:
 * RecvGameDataContent splits comma-separated id strings into int lists, SummerActivityContent
 * expands a bit mask into a per-slot character string, and the reward classes map a reward type
 * code to its amount. SkillData2 copies a SkillData into a serializable form.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Serializable user state; encode writes every public field here, including the nested arenaData
/// object and skinData array, which are written as JSON null while unassigned.
/// </summary>
public class UserDataContent : Serialize
{
    public int coin = 0;
    public int diamond = 0;
    public int isNewUser = 0;
    public int finalScore = 0 ;//当然活动积分
    public ServerUserArenaData arenaData = null;
    public SkinData[] skinData = null;
    public int currentSkinId = -1;
    public int currentResSkinId = -1;  


}

/// <summary>
/// Extends UserDataContent, so encode writes the inherited user state together with these identity
/// and device fields in one object. Its battleReliveType and ReliveNumEveryBattle are spelled
/// differently from battleReviveType and reviveNumEveryBattle in RecvUserDataContent, so they are
/// separate JSON keys.
/// </summary>
public class SendUserDataContent : UserDataContent
{   
    public int userId = -1;
    public string deviceId = string.Empty;
    public int idType = 0;   
    public int timeZone = 0;
    public int channelId = 0;
    public string oldHardid = string.Empty;
    public int battleReliveType = 0;           // 0：不复活，1：广告复活，2：钻石复活
    public int ReliveNumEveryBattle = 0;       // 每场复活次数 
    public int isDomestic = 0;
}

/// <summary>
/// Reply payload whose unlocked ids arrive as comma-separated strings; the int lists are built from
/// them on demand rather than by the JSON mapper.
/// </summary>
public class RecvGameDataContent
{
    public int coin = 0;
    public int diamond = 0;
    public string arenaList = string.Empty;         //解锁的arena列表 1,2,3,...
    public string skinList = string.Empty;          //解锁的皮肤列表 1,2,3,...
    /// <summary>
    /// Private, so the mapper neither fills nor writes these; they hold only what parse last
    /// produced.
    /// </summary>
    private List<int> m_listUnlockArenaId = new List<int>();
    private List<int> m_listUnlockSkinId = new List<int>();
    /// <summary>
    /// Clears the lists and refills them with every id, so calling it again gives the same entries;
    /// both getters call it, so each getter call rebuilds both lists.
    /// </summary>
    public void parse()
    {
		
        // Clearing first keeps repeated parse calls from appending the same ids again.
        m_listUnlockArenaId.Clear();
        m_listUnlockSkinId.Clear();
        // Without this check an empty string would split into one blank piece and int.Parse would
        // throw.
        if (arenaList != null && arenaList != string.Empty)
        {
            string[] arrunclockarenaid = arenaList.Split(',');
            for (int i = 0; i < arrunclockarenaid.Length; ++i)
            {
                // For "1,2,3" this adds 1, 2 and 3 in order. A piece that is not an integer, such
                // as the blank one from "1,,3" or from a trailing comma, makes int.Parse throw
                // with the arena list partly filled and the skin list left empty.
                m_listUnlockArenaId.Add(int.Parse(arrunclockarenaid[i]));
            }
        }

        if (skinList != null && skinList != string.Empty)
        {
            string[] arrunclockskinid = skinList.Split(',');
            for (int i = 0; i < arrunclockskinid.Length; ++i)
            {
                m_listUnlockSkinId.Add(int.Parse(arrunclockskinid[i]));
            }
        }
    }
    /// <summary>
    /// Returns the internal list itself, not a copy; a later call to either getter clears and
    /// refills it, so a caller holding the reference sees it change.
    /// </summary>
    public List<int> getUnlockArenaList()
    {
        parse();
        return m_listUnlockArenaId;
    }
    public List<int> getUnlockSkinList()
    {
        parse();
        return m_listUnlockSkinId;
    }
}



/// <summary>
/// Reward amounts and skin ids are strings here, so anything that adds them up must parse them
/// first.
/// </summary>
public class QualifyingRewardCfg
{
    public int minScore = 0;
    public List<RewardData> rewards;

    public class RewardData
    {
        public string type;
        public string coinNum;
        public string diamondNum;
        public string skinIds; //皮肤ids
    }
}

/// <summary>
/// Full user sync payload, delivered in SyncUserDataContent.data. Keys missing from the reply leave
/// the initializer values, so firstCharge stays 1 and commonRemain, advanceRemain and
/// limitHeroStatus stay -1. The qualifying strings, sevenLoginConfigs and propAllStr are kept as
/// raw text; nothing in this class parses them.
/// </summary>
public class RecvUserDataContent
{
    /// <summary>
    /// Its arenaList and skinList still need parse, through the getters, before the id lists are
    /// usable.
    /// </summary>
    public RecvGameDataContent gamedata = null;
    public ServerUserArenaItemData[] arenaData = null;
    public SkinData[] skinData = null;
    public int isFirstLogin = 0;            //是否显示募捐  0不显示  1显示
    public int boxTimeOver = 0;             //宝箱时间到
    public int videoTimeOver = 0;           //广告可免费刷新时间到
    public int levelLimit = 0;              //关卡限制  0没解锁  1开启
    public int boxTime = 0;                 //计算服务时间 单位 s  宝箱要用
    public int perpetual = 0;               //是否献祭过
    public int firstCharge = 1;             // 1：没经历过首充，0：经历了首充
    public int commonRemain = -1;             //普通抽奖扣除每日免费抽奖后剩余次数
    public int advanceRemain = -1;            //高级抽奖扣除每日免费抽奖后剩余次数
    public int common = 0;                  //每日普通抽奖次数
    public int advance = 0;                 //每日高级抽奖次数
    public int isNewUser = 0;               //是否新用户  1：1天内注册的新用户；0：解除新手保护的老玩家；为新手时不需显示专属活动icon
    public int adDiamondNum = 0;            //视频补充钻石数量。
    public int limitHeroToday = 0;          //今日限定英雄数
    public int limitHeroRemainSecond = 0;   //限定英雄购买剩余秒数
    public int limitHeroStatus = -1;        //限定英雄购买状态    -1：不可购买，0：可购买，1：购买成功
    public string limitHeroProductCode;            //限定英雄购买代码
    public int reviveBaseCoin = 25;         //复活基础花费
    public int settlementCoinMultiple = 3;  //结算金币双倍比例
    public int battleReviveType = 0;           // 0：不复活，1：广告复活，2：钻石复活
    public int reviveNumEveryBattle = 0;       // 每场复活次数
    public double revivePow = 0.0;             // 复活花费比
    public double reviveBaseDiamond = 0;       // 复活钻石基础值
    public string qualifyingOpenTime;              //竞技落滞留时间   2017-08-29 08:00:00,2017-09-26 08:00:00
    public string qualifyingScoreRank;             //上赛季排行
    public string qualifyingGameScoreDan;          //分段和抢答
    public string qualifyingGameSeasonReward;      //赛季结算奖励规则1
    public int qualifyingGameMatchTimeOut = 0;                    //超时
    public int qualifyingScore = 0;                               //竞技分数
    public int canReceiveSeasonReward = 0;                        //1有赛季奖励可以领取 0没有
    public int qualifyingKilledNum = 0;                           //竞技细分 玩家被击杀数量
    public int qualifyingUserCount = 0;                           //陪战的数量
    public int qualifyingSettleSecond = 0;                        //匹配到结算总的秒数

    public ChristmasSaleActive saleActive;                         //圣诞集卡 活动开关以及配置

    public string sevenLoginConfigs;                               //七日签到活动的配置
    public int userSevenLoginCount = 0;                            //用户温暖的第几次领取
    public int userSevenDrawLoginCount = 0;                        //用户温暖的连续登陆次数
    public int userSevenDrawLoginRecord = 0;                       //用户温暖的位操作记录

    //暑期活动
    public int summerOpen;
    /// <summary>
    /// ParserDoubleRecord must run on this object before ChangeRecord is called, since ChangeRecord
    /// edits the string that ParserDoubleRecord builds from userDiamondDouble and
    /// userDiamondStalls.
    /// </summary>
    public SummerActivityContent summer;

    //圣诞节和元旦双旦活动
    public DoubleActivityAllData acitivityOfChrisAndNewYear;

    //PK道具相关的全局信息
    public string propAllStr;
    //撸暴活动
    public BoxEggActivityContent[] boxContent;
    //撸暴活动开关
    public int boxIsActive;

    //周五活动相关信息
    public WeekendActivityAllData acitivityOfWeekend;
}


//周五活动相关内容
public class WeekendActivityAllData
{ 
    /// 周活动是否开启
    public int weekendActivityIsActive;
    /// 周活动开始时间
    public string weekendStartDate;
    /// 周活动结束时间
    public string weekendEndDate;
    /// 验证分数
    public int weekendScore;
    /// 周活动兑换是否开启
    public int weekendExchangeIsActive;
    /// 周活动兑换开始时间
    public string weekendExchangeStartDate;
    /// 周活动兑换结束时间
    public string weekendExchangeEndDate;
    /// 兑换成就信息内容
    public DoubleActivityExchangeContent[] weekendExchangeContent;
    /// 周活动成就信息
    public DoubleActivityAchievementContent[] weekendAchievementContent;
    /// 进入活动的分数阶梯
    public int scoreLimit;
    /// 周活动游戏场次
    public int activityGame;
}

//双旦活动相关内容
public class DoubleActivityAllData
{ 
    /// 双蛋活动是否开启
    public int doubleEggActivityIsActive;
    /// 双蛋活动开始时间
    public string startDate;
    /// 双蛋活动结束时间
    public string endDate;
    /// 验证分数
    public int doubleEggActivityScore;
    /// 兑换成就信息内容
    public DoubleActivityExchangeContent[] doubleActivityExchangeContent;
    /// 双蛋活动成就信息
    public DoubleActivityAchievementContent[] doubleActivityAchievementContent;
    /// 双蛋兑换是否开启
    public int doubleEggExchangeIsActive;
    /// 双蛋兑换开始时间
    public string doubleEggExchangeStartDate;
    /// 双蛋兑换结束时间
    public string doubleEggExchangeEndDate;
    /// 进入活动的分数阶梯
    public int scoreLimit;
    /// 周活动游戏场次
    public int activityGame;
}

//双蛋活动兑换信息
public class DoubleActivityExchangeContent:Serialize
{
    public int exchangeId;
    public int exchangeNum;
    public int exchangeStatus;
}

//成就信息
public class DoubleActivityAchievementContent:Serialize
{
    /// <summary>
    /// achievementProgress is text while id and status are ints, so progress values need parsing
    /// before any arithmetic.
    /// </summary>
    public int achievementId;
    public string achievementProgress;
    public int achievementStatus;
}

//撸暴活动
public class BoxEggActivityContent:Serialize
{
    public int boxId;
    public string startDate;
    public string endDate;
    public int isActive;
    public int coinLimit;
    public int advLimit;
    public int cost;
}

//兑换道具
public class DouActivityExchangePropDataBase : ServerDataBaseContent
{
    /// <summary>
    /// Reply wrapper: the outer code and message come from ServerDataBaseContent, and the exchange
    /// result sits in data.
    /// </summary>
    public DoubleActivityExchangePropData data;
}

public class DoubleActivityExchangePropData
{
    /// <summary>
    /// A second code inside data, independent of the wrapper's own code; each is read from its own
    /// JSON level.
    /// </summary>
    public int code = 0;
    public int activityId = 0;
    public int exchangeId = 0;
    public int totalNum = 0;
    public string changeValue;
    public string finalValue;
    public int exchangeStatus = 0;
    public int curScore = 0;
}

//领取成就协议
public class GetAchievementDataBase : ServerDataBaseContent
{
    public GetAchievementData data;
}

public class GetAchievementData
{
    public int code = 0;
    public int achievementId = 0;
    public int activityId = 0;
    public string changeValue;
    public string finalValue;
}

//合成皮肤协议
public class SynthesisSkinDataBase : ServerDataBaseContent
{
    public SynthesisSkinData data;
}

public class SynthesisSkinData
{
    public int code = 0;
    public string changeValue;
    public string finalValue;
    public int skinId = 0;
}

//杯子里随机刷新
public class OpenActivityEggDataBase : ServerDataBaseContent
{
    public OpenActivityData data;
}

public class OpenActivityData
{
    public int code = 0;
    public string changeValue;
    public string finalValue;
    public string rewardValue;
    public string exchangeValue;
    public int openType = 0;
    public int lastNum = 0;
    public int boxId = 0;
}

/// 打开邮箱默认状态
public class OpenEmailDataBase : ServerDataBaseContent
{
    public OpenEmailData data;
}

public class OpenEmailData
{
    public long recivetime ;
    public string mailIDs;
    /// <summary>
    /// Two separate EmailData lists come back in the same reply, while mailIDs is a single string
    /// rather than a list.
    /// </summary>
    public List<EmailData> mailById;
    public List<EmailData> mailContent;
}

public class EmailData
{
    public int mailID = 0;         //邮件ID 只读
    public string title;      //邮件Title 只读
    public string content;   //内容 只读
    public string rewardStr;   //附件 只读
    public int status = 0;   //状态   0未读取(邮件有附件没有领取)  1已读取已领取   读取邮件之后客户端置为1 
    public long createTime ;//开始时间 只读
    public long destoryTime ;//结束时间 只读
    public string version;//版本 只读
    public int langID = 0;//语言类型ID只读
    public string langIDs;//语言List
}

/// 领取附件
public class GetEmainRewardDataBase : ServerDataBaseContent
{
    public EmainRewardData data;
}

public class EmainRewardData
{
    public string changeValue;
    public string finalValue;
    public int mailID = 0;
    public string version;
}

/// 删除邮件 批量
public class DeleteEmailDataBase : ServerDataBaseContent
{
    public DeleteEmailData data;
}

public class DeleteEmailData
{
    /// <summary>
    /// The ids travel as one string, not an array.
    /// </summary>
    public string mailIDs;//ID字符串集合
}

/// 获取新邮件数量
public class NewEmailDataBase : ServerDataBaseContent
{
    public NewEmailData data;
}

public class NewEmailData
{
    public long recivetime ;//收到的最新的邮件发送时间
    public int num = 0;//普通玩家1可以领取3，月卡玩家，5，所以展示最多领取数目(月卡不展示？？？)
}

//活动相关同步
public class SyncActivityDataBase : ServerDataBaseContent
{
    /// <summary>
    /// The sync payload carries only the score and achievement array of each activity, a subset of
    /// the fields in DoubleActivityAllData and WeekendActivityAllData.
    /// </summary>
    public ActivityDataSecond data;
}

public class ActivityDataSecond
{
    public ActivityData activityOfChrisAndNewYear;  //双蛋
    public WeekendData acitivityOfWeekend;          //周五
}

public class WeekendData
{
    //周五活动积分 
    public int weekendScore;
    //周五活动成就信息 
    public DoubleActivityAchievementContent[] weekendAchievementContent;
}

public class ActivityData 
{ 
    //双蛋活动积分
    public int doubleEggActivityScore;
    //双蛋活动成就信息
    public DoubleActivityAchievementContent[] doubleActivityAchievementContent;
}

/// <summary>
/// Reply wrapper whose data is a BuyShopData; BuyShopData declares its own code alongside the
/// wrapper's code.
/// </summary>
public class BiuShopDataContent : ServerDataBaseContent
{
    public BuyShopData data;
}

public class BuyShopData
{
    public int code;
    public int shopId;
    public string rewardValue;
    public string changeValue;
    public string finalValue;
}

//--------------------------------------------
public class SummerActivityContent
{
    //1 summerDollarStartTime
    public string summerDollarStartTime;
    //2 summerDollarEndTime
    public string summerDollarEndTime;
    //3 summerDollarOpen
    public int summerDollarOpen;
    //4 summerDollarAddNum
    public int summerDollarAddNum;
    //5 summerDollarMaxDiamond
    public int summerDollarMaxDiamond;
    //6 summerTodayCanBuy
    public int summerTodayCanBuy;
    //7 summerDollarBuyDays
    public int summerDollarBuyDays;
    //8 summerDollarDiamondToday
    public int summerDollarDiamondToday;
    //9 summerDoubleStartTime
    public string summerDoubleStartTime;
    //10 summerDoubleEndTime
    public string summerDoubleEndTime;
    //11 summerDoubleOpen
    public int summerDoubleOpen;
    //12 userDiamondStalls
    public int userDiamondStalls;
    //13 userDiamondDouble
    public int userDiamondDouble;
    //6 record解析成字符，服务器来的10111；userDiamondStalls是位数，即text的位数，位数1-10

    public string summerUserDiamondDoubleRecord;

    //14 summerHeroStartTime
    public string summerHeroStartTime;
    //15 summerHeroEndTime
    public string summerHeroEndTime;
    //16 summerHeroOpen
    public int summerHeroOpen;

    /// <summary>
    /// Builds the per-slot record string from the userDiamondDouble bit mask: the binary text is
    /// reversed so character i holds bit i, then padded with '0' up to userDiamondStalls
    /// characters. For userDiamondDouble = 23 and userDiamondStalls = 7, binary "10111" reverses to
    /// "11101" and pads to "1110100". A mask with more bits than slots is not trimmed.
    /// </summary>
    public void ParserDoubleRecord()
    {
        //-1如  10111，--》1011
        summerUserDiamondDoubleRecord = Convert.ToString(userDiamondDouble, 2);
        //倒序
        summerUserDiamondDoubleRecord = ReverseStr(summerUserDiamondDoubleRecord);

        //无限制
        if (userDiamondStalls == 0)
        {
            // Zero slots is treated as unlimited and rewritten to 999 in the field itself, so
            // after this call userDiamondStalls no longer reads 0 and the record is padded to 999
            // characters.
            userDiamondStalls = 999;
        }

        while (summerUserDiamondDoubleRecord.Length < userDiamondStalls)
        {
            summerUserDiamondDoubleRecord += "0";
        }
    }

    //改变记录
    public void ChangeRecord(int value, int index)
    {
        //-1如  10111，即庚改5
        //     11011，即庚改0
        summerUserDiamondDoubleRecord = summerUserDiamondDoubleRecord.Remove(index, 1);
        // Replaces the one character at index with the text of value: for "11101", value 0 and
        // index 1 give "10101". index must be below the string length or Remove throws; a value of
        // 10 or more inserts several characters and lengthens the record. The record is null until
        // ParserDoubleRecord has run.
        summerUserDiamondDoubleRecord = summerUserDiamondDoubleRecord.Insert(index, value.ToString());
    }

    /// <summary>
    /// Character-array reversal; ParserDoubleRecord uses it so the lowest bit of the mask lands at
    /// index 0.
    /// </summary>
    public string ReverseStr(string text)
    {
        char[] chs = text.ToCharArray();
        Array.Reverse(chs);
        return new string(chs);
    }
}

public class NewPlayerCardDataBase : ServerDataBaseContent
{
    public NewPlayerCardData data;
}

public class NewPlayerCardData
{
    public int activityStatus;
    public int cardStatus;
    public string endtime;
    public string remainingtime;
}

//---圣诞集卡-------------------------------------------------------------

//请求和回调类
public class SyncUserDataContent : ServerDataBaseContent
{
    /// <summary>
    /// Wrapper for the full user sync; its data is RecvUserDataContent.
    /// </summary>
    public RecvUserDataContent data;
}

//活动开关以及基础配置
public class ChristmasSaleActive
{
    /// <summary>
    /// Both award configs arrive as strings; this class does not turn them into objects.
    /// </summary>
    public int saleActiveOpen ;
    public string everyDayLoginAwardConfig;
    public string totalLoginAwardConfig;
    public string activeResourceStartTime;
    public string activeResourceEndTime;
}

//每天登录奖励配置
public class ChristmasDayAwardConfig
{
    public string day;      //第几天
    public int type;     //奖励类型 1实物 2金币 3掌上英雄积分 4砸炸弹积分
    public int num;      //奖励的数量
    public int heroId;   //奖励的英雄ID
    public int diffDays;      //服务那边需要的记录值
}

//活动总关卡累计登录配置
public class ChristmasTotleAwardConfig
{
    public int total = 0;      //通关第几关
    public int type;     //奖励类型 1实物 2金币 3掌上英雄积分 4砸炸弹积分
    public int num;      //奖励的数量
    public int heroId;   //奖励的英雄ID
}

//七日签到活动累计奖励
public class SevenLoginTotleAwardConfig
{
    //奖励类型 1实物 2金币 3砸炸弹积分 4掌上英雄积分
    public int type;     
    //奖励的数量
    public int num;      
    //奖励的皮肤ID
    public int skinId;   
}


//领取奖励协议
public class ChristmasRecvContent : ServerDataBaseContent 
{
    public ChristmasActivityData data;
}

//用户活动信息
public class ChristmasActivityData
{
    /// <summary>
    /// The nested types below are also used by their qualified names elsewhere, as
    /// GetChristmasRewardReturnData does for the two log lists.
    /// </summary>
    public SaleActiveUser saleActiveUser;                         //用户数据
    public SaleActiveResource saleActiveResource;                 //资源数据
    public List<EveryDayLoginLog> everyDayLoginLog;               //用户每日参与活动的情况，用于每日奖励的领取情况
    public List<TotalLoginLog> totalLoginLog;                     //用户活动通关累计奖励领取情况

    //用户数据
    public class SaleActiveUser
    {
        public string areaLocation;                                    //省份
        public string clientVersion;                                   //客户端版本
        public long created;                                    //今天零点到注册的秒数
        public int diffDays;                                    //登录日期和服务器拉去的日期的时间差
        public long lastLoginTime;                              //上次登陆时间
        public int loginCount;                                  //登陆天数
        public int protocolVersion;                             //协议版本
        public int userId;                                      //用户ID
    }
    //活动的资源数据
    public class SaleActiveResource
    {
        public int channelId;      //渠道ID
        public long endTime;       //活动的结束时间，预留
        public int flushTime;      //活动开始后几天刷新配置，预留
        public string icon;         //活动的封面，预留
        public int saleType;       //游戏类型  圣诞集卡
        public long startTime;     //活动开始时间
    }

    //每天的参与记录
    public class EveryDayLoginLog
    {
        public int activeType;     //游戏类型  圣诞集卡
        public long created;       //卡片投放时间
        public int id;             //卡片的唯一ID
        public int receive;        //用户是否已领奖
        public int rewardNum;      //用户领取到的数量
        public int rewardType;     //领取到的奖励类型
        public int totalDays;      //卡片投放第几天
        public int userId;         //用户Id
        public int diffDays;       //时间差
        public int clientGetState;   // 副本中的领取状态 0未领取  1领取
    }

    //累计奖励领取的记录
    public class TotalLoginLog
    {
        public int activeType;     //活动类型  圣诞集卡
        public long created;       //卡片投放时间
        public int id;             //卡片的唯一ID
        public int receive;        //用户是否已领奖
        public int rewardNum;      //用户领取到的数量
        public int rewardType;     //领取到的奖励类型
        public int totalDays;      //通关第几关
        public int userId;         //用户Id
        public int clientGetState; // 副本中的领取状态 0未领取  1领取
    }
}


//短期活动每日奖励配置
public class ScenveDayAwardConfig : ServerDataBaseContent 
{
    public GetReward data;
    public class GetReward
    {
        public int coin = 0;                     //金币
        public string skin;                   //奖励的皮肤ID
        public int diamond = 0;                  //砸炸弹积分
        public int type = 0;                     //1:英雄 2:金币 3:砸炸弹积分  4：掌上英雄积分
        public int gameCoin = 0;                 //掌上英雄积分

        /// <summary>
        /// Picks the amount field that matches type: 4 returns gameCoin, 3 returns diamond, 2
        /// returns coin. Any other type, such as 1 or an unset 0, returns 1, so a single item
        /// counts as one. For type 2 with coin 500 the result is 500.
        /// </summary>
        public int getCount()
        {
            if (type == 4) //掌上英雄积分
            {
                return gameCoin;
            }
            else if (type == 3)   //砸炸弹积分
            {
                return diamond;
            }
            else if (type == 2)   //金币
            {
                return coin;
            }
            return 1;
        }
    }
}

//领取短期活动奖励的返回值
public class GetSevenActivityRewardReturn
{
    public string day;     //领取的第几天
    public string type;    //类型 1实物 2金币 3砸炸弹积分 4掌上英雄积分
    public string coinNum; //金币数量
    public string diamondNum;          //砸炸弹积分数量
    public string skinId;              //皮肤ID
    public string gameCoinNum;         //掌上英雄积分数量

    /// <summary>
    /// Same mapping as GetReward.getCount but on strings compared exactly, so "2" returns coinNum
    /// while " 2" or "02" falls through to "1". The chosen field is returned as is and is null when
    /// the reply lacked it.
    /// </summary>
    public string getCount()
    {
        if (type == "4") //掌上英雄积分
        {
            return gameCoinNum;
        }
        else if (type == "3")   //砸炸弹积分
        {
            return diamondNum;
        }
        else if (type == "2")   //金币
        {
            return coinNum;
        }
        return "1";
    }
}

//签到日积月累领取奖励
public class GetChristmasRewardReturnData : ServerDataBaseContent
{
    public GetRewardReturnDataClass data;
    /// <summary>
    /// Reuses the nested log types of ChristmasActivityData, so the returned logs decode into the
    /// same shape as in ChristmasRecvContent.
    /// </summary>
    public class GetRewardReturnDataClass
    {
        public int type;           //奖励类型 1实物 2金币 3砸炸弹积分 4掌上英雄积分
        public int count;          //奖励数量
        public int reward_type;    //领取的奖励类型 1 每日 2，累计
        public int optype;         //操作类型 1，签到 2，通关
        public int heroId;         //奖励的皮肤ID
        public List<ChristmasActivityData.EveryDayLoginLog> everyDayLoginLog;
        public List<ChristmasActivityData.TotalLoginLog> totalLoginLog;
    }
}

//---圣诞集卡-------------------------------------------------------------




//{"uid":26226,"roomId":114435,"coinNum":7152,"score":100,"pairType":0,"online":1,"log":""} //建议0-2p,1-4p
//竞技场战斗结果上传
public class BattleResultUploadData : Serialize
{
    public int userId = 0;
    public int roomId = 0;
    public int coinNum = 0; // 如果是竞技场，便是pk币，如果是周常任务，便是周常任务币
    public int score = 0;   // 积分
    public int pairType = 0;// 0-2p,1-4p
    public int online = 1;// 线上 1，线下：0
    public string log = string.Empty; //游戏日志
}

//回调:
//{"code":1,"message":"","data":{"coin":"2272","roomId":"121437","userId":"27946","dayLimit":"5","dayNum":"5","changeScore":"0","scoreLimit":"0","finalScore":"422"}}
//注意code要等于1,否则是失败,清除掉操作标记
public class BattleResultData
{
    public int coin = 0;
    public int roomId = 0;
    public int userId = 0;
    public int dayLimit = 0;
    public int dayNum = 0;
    public int changeScore = 0;
    public int scoreLimit = 0;
    public int finalScore = 0;
    public int activityId = 0;
}


//活动分数上传和领取
public class ActivityScoreHandler : Serialize
{ 
    public int userID  = 0 ;
    public int activityID = 0 ;
    public int score = 0 ;
}


//活动分数上传和领取   回调
public class ActScoreBackData
{ 
    /// <summary>
    /// Not derived from ServerDataBaseContent: it declares code and message itself next to the
    /// score fields.
    /// </summary>
    public int code = 0 ;
    public int finalScore = 0 ;
    public string message;
    public int changeScore = 0 ;
}


public class BattleResultContent : ServerDataBaseContent
{
    public BattleResultData data;
}


//用户pkb更改请求数据                idType
//http://127.0.0.1/arena/userCoinChange.do?deviceId=21&userId=345&type=6&num=32&operateType=3&roomId=222&reviveNum=22
public class CoinChangeData : Serialize
{
    //终端类型
    public int idType = 0;
    public int userId = -1;
    public string deviceId = string.Empty;
    //如果是金币类则为1
    public int type = 0;
    //1.取回竞技场预分配 2.回放竞技场分配 3.复活 4.活动兑换  5.购买   6.同步金币 例如玩家手机网很差，以前同步钱的方式不行所以需要一种新的方式保证同步金币
    public int operateType = 0;
    public double num = 0;
    //房间id
    public long roomId = 0;
    //复活次数
    public int reviveNum = 0;
    public string business = string.Empty; //同类消耗值包；js字符
    public string oldHardid = string.Empty;
}


//解锁皮肤请求数据
//http://127.0.0.1/arena/unlockSkin.do?deviceId=21&userId=345&skinId=32
public class UnlockSkinData : Serialize
{
    public int skinId = 0;
}

//首次充值请求数据              
//http://127.0.0.1/arena/firstCharge.do?deviceId=21&userId=345
public class FirstChargeRewardUpLoadData : Serialize
{
    public int userId = 0;
}

//首次充值领取结果
//返回值{"code":1,"message":"","data":{"skinId":1,"diamond":13} }
public class FirstChargeRewardRecvData : Serialize
{
    public int skinId = 0;
    public int diamond = 0;
}

//首次充值获取结果  用ServerDataBaseContent造成数据覆盖，故新写一个类
public class FirstChargeRewardRecvContent : Serialize
{
    public int key = 0;
    public FirstChargeRewardRecvData data;
    public int code = -1;
    public string message = string.Empty;
}





//版本控制请求数据
//http://127.0.0.1/arena/gameConfig.do?deviceId=345&userId=345
public class GameConfigUploadData : Serialize
{
    public int userId = 0;
    public int version = 0;
    public int isDomestic = 0;
}


/// <summary>
/// Serializable copy of skill values; create fills it from a SkillData field by field.
/// </summary>
public class SkillData2 : Serialize
{
    public int type;
    public int ContentID;
    public double ModiHit;
    public double ModiDefence;
    public double ModiSpeed;
    public double ModiDistance;
    public double ModiArrowSpeed;
    public double ModiHitInter;
    public double ModiHP;

    public double rate = 1.0f;          //触发几率
    public int maxLevel = 0;        //最大等级
    public double value1 = 0;           // 技能数值1
    public double value2 = 0;           // 技能数值2
    public double value3 = 0;           // 技能数值3
    public double value4 = 0;     //附加值4
    public double repel = 1;               // 速度参数   --反弹几率
    public double arrowScale = 1.0f;    // 箭矢大小
    public string icon;          //分辨率80x80的技能栏特技角标
    public int level = 1;           //等级

    public string path = string.Empty;    //多资源加载  路径

    /// <summary>
    /// Sets ModiHit, ModiDefence, ModiSpeed, ModiDistance, ModiArrowSpeed and ModiHitInter to 1 and
    /// ModiHP to 0; without these lines they would be 0, since their declarations have no
    /// initializers. The other assignments repeat the field initializers, icon stays null and type
    /// stays 0.
    /// </summary>
    public SkillData2()
    {
        level = 1;
        value1 = 0f;
        value2 = 0f;
        value3 = 0f;
        value4 = 0.0f;
        ModiArrowSpeed = 1.0f;
        ModiDefence = 1.0f;
        ModiDistance = 1.0;
        ModiHit = 1.0f;
        ModiHitInter = 1.0f;
        ModiHP = 0.0f;
        ModiSpeed = 1.0f;
        rate = 1.0f;
        maxLevel = 0;
        repel = 1.0f;
        arrowScale = 1.0f;
        path = string.Empty;

        ContentID = 0;
    }

    /// <summary>
    /// Copies every field of SkillData2 from _data one by one, so a field added to SkillData2 must
    /// also be added here or it keeps its constructor default. Strings such as icon and path are
    /// shared references, and a null _data throws on the first access.
    /// </summary>
    public static SkillData2 create(SkillData _data)
    {
        SkillData2 skillinfo = new SkillData2();

        // An explicit cast is needed, so SkillData stores type in a type other than int; encode
        // then writes it as a plain integer.
        skillinfo.type = (int)_data.type;
        skillinfo.ContentID = _data.ContentID;
        skillinfo.ModiHit = _data.ModiHit;
        skillinfo.ModiDefence = _data.ModiDefence;
        skillinfo.ModiSpeed = _data.ModiSpeed;
        skillinfo.ModiDistance = _data.ModiDistance;
        skillinfo.ModiArrowSpeed = _data.ModiArrowSpeed;
        skillinfo.ModiHitInter = _data.ModiHitInter;
        skillinfo.ModiHP = _data.ModiHP;
        skillinfo.rate = _data.rate;
        skillinfo.maxLevel = _data.maxLevel;
        skillinfo.value1 = _data.value1;
        skillinfo.value2 = _data.value2;
        skillinfo.value3 = _data.value3;
        skillinfo.value4 = _data.value4;
        skillinfo.repel = _data.repel;
        skillinfo.arrowScale = _data.arrowScale;
        skillinfo.icon = _data.icon;
        skillinfo.level = _data.level;

        skillinfo.path = _data.path;

        return skillinfo;
    }
}
