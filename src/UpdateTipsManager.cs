using System.Collections;
using LitJson;
using UnityEngine;

/// <summary>
/// The update offer made when the lobby opens.
/// </summary>
public class UpdateTipsManager : Singleton<UpdateTipsManager>
{
    private const string KEY_LATEST_UPDATETIP_VERSION = "key_latest_updatetip_version";

    /// <summary>
    /// Offers the update once for each version that the cloud's update section announces above this
    /// build (the section the lobby buttons read: {"version":"1.2.0","url":"..."}). The announced
    /// version is remembered, so the offer comes back only for a newer one. CN builds have no
    /// version management.
    /// </summary>
    public void OnStart()
    {
        if (!GzDebug.gz_test_protocol_UpdateTips2 || UmengUtils.m_channel == ChannelType.CN)
        {
            return;
        }
        string cloudData = DeviceHelper.getCloudData(2, "section_update");
        if (cloudData == string.Empty)
        {
            return;
        }
        JsonData json = JsonMapper.ToObject(cloudData);
        if (!((IDictionary)json).Contains("version") || !((IDictionary)json).Contains("url"))
        {
            return;
        }
        string version = (string)json["version"];
        if (new Version(DeviceHelper.getVersionCode()) >= new Version(version)
            || PlayerPrefs.GetString(KEY_LATEST_UPDATETIP_VERSION, string.Empty) == version)
        {
            return;
        }
        PlayerPrefs.SetString(KEY_LATEST_UPDATETIP_VERSION, version);
        GameLogic.SetUpdateUrl((string)json["url"]);
        UIManager.CreateUI(UIType.UI_UpdateTips2);
    }
}
