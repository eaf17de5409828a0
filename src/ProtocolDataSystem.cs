/*
 * Tracks request/response round trips for one protocol number and reports timing statistics for
 * them. setStartProtocol records an item with its send time in both allProtocol and allSend.
 * setGetProtocol later matches the serial number, stamps the receive time and moves the item from
 * allSend to allGet, or files an unmatched reply in allNotHas. check reduces allGet to minimum,
 * maximum, total and average durations, and getMessage calls it before formatting the counts and
 * times, colouring outstanding or slow values red. Update polls the public test flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProtocolDataSystem
{
    public int protocolKey;
    /// <summary>
    /// Scratch item used only by the test flags in Update; setStartProtocol and setGetProtocol
    /// build their own local items and never touch it.
    /// </summary>
    public ProtocolDataItem pdi = new ProtocolDataItem();
    public List<ProtocolDataItem> allProtocol = new List<ProtocolDataItem>();
    /// <summary>
    /// Sentinel meaning no minimum has been found yet: check starts minTime at it, and getTimeStr
    /// and getTimeOfSec turn it into 无效 or 0.
    /// </summary>
    public const int STATIC_MIN_TIME = -1;

    /// <summary>
    /// Items sent but not yet answered; setGetProtocol removes an item from here when its reply is
    /// matched.
    /// </summary>
    public List<ProtocolDataItem> allSend = new List<ProtocolDataItem>();
    public List<ProtocolDataItem> allGet = new List<ProtocolDataItem>();
    /// <summary>
    /// Replies whose serial number matched no started item; these never enter allProtocol or
    /// allSend.
    /// </summary>
    public List<ProtocolDataItem> allNotHas = new List<ProtocolDataItem>();
    /// <summary>
    /// One-shot test switches: Update runs the matching action and resets the flag, so each set
    /// triggers a single run; printAll is never reset and logs on every Update call.
    /// </summary>
    public bool testSend = false;
    public bool testEnd = false;
    public bool testPrint = false;
    /// <summary>
    /// Statistics rebuilt from scratch by check on every getMessage call; the values come from
    /// getDiffTimeValue and are read as DateTime ticks when formatted.
    /// </summary>
    public long maxTime = 0;
    public long minTime = 0;
    public long allTime = 0;
    public float aveTime = 0;

    public bool printAll = false;

    public ProtocolDataSystem()
    {
    }

    /// <summary>
    /// Stores the protocol number used by the one-argument setStartProtocol and by unmatched
    /// replies; the parameterless constructor leaves it at 0.
    /// </summary>
    public ProtocolDataSystem(int protocolID)
    {
        protocolKey = protocolID;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (testSend == true)
        {
            testSend = false;
            testSendLogic();
        }

        if (testEnd == true)
        {
            testEnd = false;
            testEndLogic();
        }

        if (testPrint == true)
        {
            testPrint = false;
            testPrintLogic();
        }

        if (printAll == true)
        {
            printAllLogic();
        }
    }

    private void testSendLogic()
    {
        pdi.setSendTime();
    }

    private void testEndLogic()
    {
        pdi.setGetTime();
    }

    private void testPrintLogic()
    {
            Debug.Log(pdi.getMessage());
    }

    /// <summary>
    /// 开始协议
    /// </summary>
    /// <param name="protocolIndex">协议流水号</param>
    public void setStartProtocol(string protocolIndex)
    {
        setStartProtocol(protocolKey, protocolIndex);
    }

    /// <summary>
    /// 开始协议
    /// </summary>
    /// <param name="protocolKey">协议号</param>
    /// <param name="protocolIndex">协议流水号</param>
    public void setStartProtocol(int protocolKey, string protocolIndex)
    {
        // A fresh local item per call (shadowing the pdi field), so a repeated serial number
        // produces separate entries and the first one added wins in later lookups.
        ProtocolDataItem pdi = new ProtocolDataItem();
        pdi.protocol_id = protocolKey;
        pdi.index = protocolIndex;
        pdi.setSendTime();
        allProtocol.Add(pdi);

        allSend.Add(pdi);
    }

    /// <summary>
    /// 是否有返回数据
    /// </summary>
    public bool hasGetProtocol(string protocolIndex)
    {
        // Linear scan with string equality over every started item, so this is true as soon as
        // setStartProtocol has recorded the serial number, whether or not a reply was matched.
        for (int i = 0; i < allProtocol.Count; i++)
        {
            if (allProtocol[i].index == protocolIndex)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 终止协议
    /// </summary>
    /// <param name="protocolIndex">协议流水号</param>
    public void setGetProtocol(string protocolIndex)
    {
        ProtocolDataItem pdi = null;
        for (int i = 0; i < allProtocol.Count; i++)
        {
            if (allProtocol[i].index == protocolIndex)
            {
                pdi = allProtocol[i];
                // Calling this twice for the same serial number restamps the same item and adds it
                // to allGet again, while the Remove on allSend then does nothing.
                pdi.setGetTime();

                allGet.Add(pdi);

                allSend.Remove(pdi);
                return;
            }
        }
        // No started item matched: the reply is recorded with the current protocol key and kept
        // out of allProtocol and allSend.
        pdi = new ProtocolDataItem();
        pdi.protocol_id = protocolKey;
        pdi.index = protocolIndex;
        pdi.setGetTime();

        allNotHas.Add(pdi);
    }

    public string getMessage()
    {
        // Recomputes the statistics first so the report matches the current lists.
        check();

        string result = string.Empty;

        result += "key" + protocolKey + "共收到" + allProtocol.Count + "条协议\r\n";
        result += "其中有发有收" + allGet.Count + "条 ";
        if (allSend.Count > 0)
        {
            // C_RED … C_CLEAR wrap a count only when it is non-zero, highlighting unanswered sends
            // and unmatched replies.
            result += ProtocolDataManage.C_RED;
        }

        result += "有发无收" + allSend.Count + "条 " + ProtocolDataManage.C_CLEAR;
        if (allNotHas.Count > 0)
        {
            result += ProtocolDataManage.C_RED;
        }
        result += "有收无发" + allNotHas.Count + "条 " + ProtocolDataManage.C_CLEAR;

        result += "最少时间" + getTimeStr(minTime);
        // Maximum and average are highlighted when their seconds value from getTimeOfSec is at
        // least 1.
        if (getTimeOfSec(maxTime) >= 1)
        {
            result += ProtocolDataManage.C_RED;
        }
        result += "最长时间" + getTimeOfSec(maxTime) + ProtocolDataManage.C_CLEAR;

        result += "总用时间" + getTimeOfSec(allTime);
        if (getTimeOfSec((long)aveTime) >= 1)
        {
            result += ProtocolDataManage.C_RED;
        }
        result += "平均时间" + getTimeOfSec((long)aveTime) + ProtocolDataManage.C_CLEAR;
        return result;
    }

    public void check()
    {
        maxTime = 0;
        minTime = STATIC_MIN_TIME;
        allTime = 0;

        aveTime = 0;

        ProtocolDataItem pdi;
        for (int i = 0; i < allGet.Count; i++)
        {
            pdi = allGet[i];

            // One pass over the answered items updates maximum, minimum and total together.
            maxTime = (pdi.getDiffTimeValue() > maxTime) ? pdi.getDiffTimeValue() : maxTime;

            // The sentinel lets the first duration seed minTime; after the loop minTime stays at
            // -1 only when allGet is empty.
            if (minTime == STATIC_MIN_TIME)
            {
                minTime = pdi.getDiffTimeValue();
            }
            else
            {
                minTime = (pdi.getDiffTimeValue() < minTime) ? pdi.getDiffTimeValue() : minTime;
            }

            allTime += pdi.getDiffTimeValue();
        }

        if (allGet.Count != 0)
        {
            // Long division happens before widening to float, e.g. durations 10 and 15 give 25 / 2
            // = 12, not 12.5; an empty allGet leaves the average at 0.
            aveTime = allTime / allGet.Count;
        }
    }

    public void printAllLogic()
    {
        Debug.LogError(getMessage());
    }

    /// <summary>
    /// 得到时间String
    /// </summary>
    public string getTimeStr(long time)
    {
        // Interprets the value as DateTime ticks and prints it as a time of day.
        if (time != STATIC_MIN_TIME)
        {
            return new DateTime(time).ToLongTimeString();
        }
        return "无效";
    }

    public int getTimeOfSec(long time)
    {
        if (time != STATIC_MIN_TIME)
        {
            // Returns the Second component (0–59) of the tick count read as a DateTime, e.g.
            // 15,000,000 ticks (1.5 s) gives 1.
            return new DateTime(time).Second;
        }
        return 0;
    }
}
