using System.Collections;
using UnityEngine;

/// <summary>
/// The notice board's data: fetched from the server's CDN file notice.json, kept by
/// NativeDataManager for UINoticePanel, which it then opens.
/// </summary>
public class NetForNotice : Singleton<NetForNotice>
{
    /// <summary>True until the board has been opened once in this session (it then opens by itself after the new-hero panel).</summary>
    public bool isStart = true;

    /// <summary>The game's channel, as its ChannelType number.</summary>
    public int GetChannel()
    {
        return (int)UmengUtils.m_channel;
    }

    public void LoadNoticeData()
    {
        StartCoroutine(loadNotice());
    }

    private IEnumerator loadNotice()
    {
        WWW www = new WWW(NetConfig.HttpUrl + "cdn/notice.json");
        yield return www;
        UIManager.showLoading(false);
        if (www.error != null)
        {
            Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("no_network_connection"), new Vector3(0, GameConfigs.height / 10 * 2, 0), false);
            yield break;
        }
        Singleton<NativeDataManager>.Instance.SetNoticeJsonData(www.text);
        isStart = false;
        UIManager.CreateUI(UIType.UI_NoticePanel);
    }
}
