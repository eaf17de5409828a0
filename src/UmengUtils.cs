/*
 * Starts Umeng analytics once in Start with a channel name taken from DeviceHelper.getChannel(),
 * keeps the object alive across scene loads, and offers helpers for custom events and for level
 * start and finish. Awake publishes the instance in m_builder and Start sets the static m_channel,
 * so both are unset until those methods have run.
 */
using UnityEngine;
using System;

public class UmengUtils : MonoBehaviour
{
    public static UmengUtils m_builder = null;
    private string m_appKey = "YOUR_UMENG_APP_KEY";
    public static ChannelType m_channel;
    void Awake()
    {
        m_builder = this;
    }

    void Start()
    {
        if (DeviceHelper.getChannel().Equals("gp"))
        {
            m_channel = ChannelType.GP;
        }
        else if (DeviceHelper.getChannel().Equals("taptap"))
        {
            m_channel = ChannelType.TapTap;
        }
        else
        {
            m_channel = ChannelType.CN;
        }
        string CHANNEL = m_channel.ToString();
        // For GP and TapTap the enum name is sent, while every other channel string is passed to
        // Umeng unchanged.
        if (m_channel == ChannelType.CN)
        {
            CHANNEL = DeviceHelper.getChannel();
        }
        if (Debugger.ifLog)
        {
            Debugger.Log("um channel: " + CHANNEL);
        }

        Umeng.UMCommon.Init(m_appKey, CHANNEL, Umeng.UMCommon.DeviceType.Phone, null);
		Umeng.Analytics.Start();
        Umeng.Analytics.SetLogEnabled(false);
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Custom events go through FentaRel, not Umeng.
    /// </summary>
    public void SendMessageByID(string eventId)
    {
        FentaRel.TKEvent(eventId);
    }

    public void SendMessageByID(string eventId,string value)
    {
        FentaRel.TKEventOfValue(eventId, value);
    }

    public void SendStartLevel(int level)
    {
        // Levels below 10 get a leading zero: 7 gives level-07 and 12 gives level-12, while a
        // negative level such as -3 gives level-0-3. SendEndLevel builds the same label, so start
        // and finish use matching names.
        string str = "level-";
        if (level < 10)
        {
            str += "0" + level;
        }
        else
        {
            str += level;
        }
        Umeng.GA.StartLevel(str);
    }

    public void SendEndLevel(int level)
    {
        string str = "level-";
        if (level < 10)
        {
            str += "0" + level;
        }
        else
        {
            str += level;
        }
        Umeng.GA.FinishLevel(str);
    }
}
