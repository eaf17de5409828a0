/*
 * Times network requests for debugging. ProtocolDataManage keeps one ProtocolDataSystem per
 * HttpTaskType value, created on first use, and callers report each request by guid when it is
 * sent and when its reply arrives. With TIME_LOGIC_IS_NEW set, replies are matched by guid alone
 * through putGetProtocolOfGuid, and the typed putGetProtocol records nothing. printMessage totals
 * the per-type lists into a colour-tagged summary, while ProtocolDataItem stores times as DateTime
 * ticks and formats them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 协议数据实体,目前只打印时间
/// </summary>
public class ProtocolDataItem
{

    public int protocol_id;
    public string index;
    public long sendTime;
    public long getTime;

    public string getMessage()
    {
        string str = "协议id" + protocol_id + "顺序" + index + ":发送时间" + getSendTimeStr() + "接收时间" + getGetimeStr() + "时间差" + getDiffTimeStr();

        return str;
    }
    public string getSendTimeStr()
    {
        return new DateTime(sendTime).ToLongTimeString();
    }
    public string getGetimeStr()
    {
        return new DateTime(getTime).ToLongTimeString();
    }
    public long getDiffTimeValue()
    {
        return getTime - sendTime;
    }
    public string getDiffTimeStr()
    {
        // The tick difference becomes a DateTime on day one and prints as a time of day. A 1.5
        // second gap (15,000,000 ticks) shows as 12:00:01 AM under en-US, with the fraction
        // dropped.
        return new DateTime(getDiffTimeValue()).ToLongTimeString();
    }
    public void setSendTime()
    {
        // Ticks are 100-nanosecond units of local time, so one second between set calls is
        // 10,000,000.
        sendTime = System.DateTime.Now.Ticks;
    }
    public void setGetTime()
    {
        getTime = System.DateTime.Now.Ticks;
    }




}
/// <summary>
/// 协议数据管理，目前只存储｜打印协议的时间，暂时没有存储超时的处理机制
/// </summary>
public class ProtocolDataManage
{

    #region 字符串颜色
    public static string C_GREEN = "[00ff00]";
    public static string C_RED = "[ff0000]";
    /// <summary>
    /// Ends the current colour and reopens green, so text after a red count goes back to green.
    /// </summary>
    public static string C_CLEAR = "[-]" + C_GREEN;
    #endregion

    private static ProtocolDataManage instance = null;
    private List<ProtocolDataSystem> listSystem = new List<ProtocolDataSystem>();
    public const int OUT_TIME_VALUE = 1;//超时时间以秒为单位1000ms = 1秒
    /// <summary>
    /// Decides which reply path records anything: putGetProtocolOfGuid when true, putGetProtocol
    /// when false.
    /// </summary>
    public static bool TIME_LOGIC_IS_NEW = true;

    /// <summary>
    /// Created on first access; every static helper shares this one instance and its list.
    /// </summary>
    public static ProtocolDataManage Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ProtocolDataManage();
            }
            return instance;
        }
    }
    /// <summary>
    /// Linear search on protocolKey. When no match exists a new system is appended, so the call
    /// never returns null, and a lookup alone adds an entry that printMessage will count.
    /// </summary>
    public ProtocolDataSystem getProtocolDataSystem(int protocolType)
    {
        for (int i = 0; i < listSystem.Count; i++)
        {
            if (listSystem[i].protocolKey == protocolType)
            {
                return listSystem[i];
            }
        }
        ProtocolDataSystem system = new ProtocolDataSystem(protocolType);
        listSystem.Add(system);
        return system;
    }
    public static void putStartProtocol(NetConfig.HttpTaskType type, string guid)
    {
        int protocolType = (int)type;
        ProtocolDataSystem dataSystem = Instance.getProtocolDataSystem(protocolType);
        dataSystem.setStartProtocol(guid);
    }

    public static void putGetProtocol(NetConfig.HttpTaskType type, string guid)
    {
        // Under the default true value this returns before touching any system.
        if (TIME_LOGIC_IS_NEW)
        {
            //新的超时逻辑
            return;
        }
        int protocolType = (int)type;
        ProtocolDataSystem dataSystem = Instance.getProtocolDataSystem(protocolType);
        dataSystem.setGetProtocol(guid);
    }

    public static void putGetProtocolOfGuid(string guid)
    {
        // Walks systems in insertion order and records the reply in the first one whose
        // hasGetProtocol accepts the guid; if none does, it logs the guid. When TIME_LOGIC_IS_NEW
        // is false the method does nothing.
        if (TIME_LOGIC_IS_NEW)
        {
            //新的超时逻辑
            for (int i = 0; i < Instance.listSystem.Count; i++)
            {
                if (Instance.listSystem[i].hasGetProtocol(guid))
                {
                    Instance.listSystem[i].setGetProtocol(guid);
                    return;
                }
            }
            Debug.LogError(GzDebug.GetLogError("guid" + guid + "的协议未找到"));
        }
    }

    public static string printMessage()
    {
        string str = C_GREEN;
        str += NetConfig.HttpUrl + "\r\n";
        str += "共" + Instance.listSystem.Count + "个协议\r\n";
        // A total above zero turns the number that follows red, and C_CLEAR then goes back to
        // green.
        if (Instance.GetAllOnlySendCount() > 0)
        {
            str += C_RED;
        }
        str += "其中有 " + Instance.GetAllOnlySendCount() + C_CLEAR;
        if (Instance.getAllOnlyNotSendCount() > 0)
        {
            str += C_RED;
        }
        str += " 有发无收:" +Instance.getAllOnlyNotSendCount()+ "有收无发\r\n" + C_CLEAR;
        for (int i = 0; i < Instance.listSystem.Count; i++)
        {
            str += C_GREEN + "第" + i + "个协议信息" + Instance.listSystem[i].getMessage() + "\r\n\r\n";
        }

        Debug.LogError(str);
        return str;
    }

    /// <summary>
    /// Sums allSend sizes over every protocol type; printMessage shows this as its first count.
    /// </summary>
    public int GetAllOnlySendCount()
    {
        int value = 0;
        for (int i = 0; i < listSystem.Count; i++)
        {
            value += listSystem[i].allSend.Count;
        }

        return value;
    }
    public int getAllOnlyGetCount()
    {
        int value = 0;
        for (int i = 0; i < listSystem.Count; i++)
        {
            value += listSystem[i].allGet.Count;
        }

        return value;
    }
    /// <summary>
    /// Sums allNotHas sizes over every type; printMessage shows it as the second count.
    /// </summary>
    public int getAllOnlyNotSendCount()
    {
        int value = 0;
        for (int i = 0; i < listSystem.Count; i++)
        {
            value += listSystem[i].allNotHas.Count;
        }

        return value;
    }

}
