/*
 * Debug helper that builds readable ad-state reports from the AdsManager singleton. The reports
 * cover the current video and interstitial channels, the video channel list, whether each channel
 * can show an ad, and ad information from the native side via DeviceHelper. Text is gathered line
 * by line in a StringBuffer. Ticking showMessage in the inspector logs the main report once on the
 * next frame.
 */
using UnityEngine;

public class GzAdMessage : MonoBehaviour
{
    //单列
    public static GzAdMessage instance = null;

    public bool showMessage;

    public GzAdMessage() { }
    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (showMessage)
        {
            // The flag is cleared before logging, so the report prints once per tick rather than
            // every frame.
            showMessage = false;
            Debug.Log(getAdMessage());
        }

    }
    /// <summary>
    /// 返回所有信息，不用多次调用，重复查询影响efficient
    /// </summary>
    /// <returns></returns>
    public string getAdMessage()
    {
        StringBuffer sb = new StringBuffer();
        //**************总体信息*****************
        sb.append("广告信息");
        sb.append("curVideoChannel" + Singleton<AdsManager>.Instance.curVideoChannel
          + " : " + "curInsertChannel " + Singleton<AdsManager>.Instance.curInsertChannel);

        //**************视频信息*****************
        sb.append("视频列表");
        // Reads the list from the singleton on every pass; an empty list adds only the heading.
        for (int i = 0; i < Singleton<AdsManager>.Instance.curVideoChannelList.Count; i++)
        {
            sb.append("第" + i + "个是" + Singleton<AdsManager>.Instance.curVideoChannelList[i].ToString());
        }

        return sb.getMessageOfReplaceLine();
    }
    /// <summary>
    /// 当前显示信息
    /// </summary>
    /// <returns></returns>
    public string getCanPlayMessage()
    {
        StringBuffer sb = new StringBuffer();
        sb.append("奖励视频");
        for (int i = 0; i < Singleton<AdsManager>.Instance.curVideoChannelList.Count; i++)
        {
            // Availability is tested for the SENCE_LOGIN_VIDEO scene only, while the interstitial
            // check below uses SENCE_IMAGE.
            sb.append("第" + i + "个" + Singleton<AdsManager>.Instance.curVideoChannelList[i].ToString()
             + ":是否可播" + AdsUtils.adCanShow(AdsManager.AD_SENCE.SENCE_LOGIN_VIDEO, Singleton<AdsManager>.Instance.curVideoChannelList[i]));
        }
        sb.append("插屏视频 是否可播放");
        sb.append(AdsUtils.adCanShow(AdsManager.AD_SENCE.SENCE_IMAGE, Singleton<AdsManager>.Instance.curInsertChannel));
        return sb.getMessageOfReplaceLine();
    }
    public string getJavaMessage()
    {

        StringBuffer sb = new StringBuffer();

        sb.append("java端ad信息");
        sb.append(DeviceHelper.GetAdJavaMessage());


        return sb.getMessageOfReplaceLine();
    }
}
