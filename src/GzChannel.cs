/*
 * Reports the distribution channel the build runs under: a main channel from UmengUtils.m_channel
 * and, for CN, a sub-channel string from DeviceHelper, plus checks against single ChannelType
 * values.
 */
using UnityEngine;

/// <summary>
/// gz channel.
/// 一键盾-M 各渠道的区分。
/// </summary>
public class GzChannel : Singleton<GzChannel>
{

    public ChannelType getMainChannel()
    {
        return UmengUtils.m_channel;

    }

    public string getSubChannel()
    {
        return DeviceHelper.getChannel();
    }

    /// <summary>
    /// For CN the enum name is replaced by the device channel string; other main channels return
    /// their enum name, e.g. ChannelType.GP gives "GP".
    /// </summary>
    public string getCurChannel()
    {
        ChannelType mainChannel = getMainChannel();

        string str = mainChannel.ToString();
        if (mainChannel == ChannelType.CN)
        {
            str = DeviceHelper.getChannel();
        }
        return str;
    }

    public string getMessage()
    {
        return "当前渠道" + Singleton<GzChannel>.Instance.getCurChannel();
    }

    public bool isTaptap()
    {
        return getMainChannel() == ChannelType.TapTap;
    }


    public bool isCnChannel()
    {
        return getMainChannel() == ChannelType.CN;

    }

    public bool isUnity()
    {
        return false;

    }

    public bool isIOS()
    {
        return getMainChannel() == ChannelType.Ios;
    }

    public bool isGP()
    {
        return getMainChannel() == ChannelType.GP;
    }
}
