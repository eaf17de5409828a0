/*
 * Serializable CDN config record. LitJson maps its public fields by name to and from JSON, and the
 * initialisers are the values in use before any download.
 */
using UnityEngine;
using LitJson;
[System.Serializable]
public class GzCdnData {
    //这个类负责得到cdn的配置类
    //1，得到当前平台的CDNConfig字段
    //2，如果平台无法访问或者是单机版，则使用。/CDN下的默认值
    public GzCdnData() { }
    public string mainCdnType = string.Empty;
    public string subCdnType = string.Empty;
    public string cdn_version = "1.0";
    /// <summary>
    /// This field name is also the marker CheckWWWDataIsSuccess searches for in downloaded text.
    /// </summary>
    public int protocol_63_read_type = 2;//protocol_63_read_type {0:每次都读 ，1:当天第一次读，2使用cdn}
    public int protocol_63_version = 33;
    public bool protocol_63_over_send_40 = true;//是否允许连发超过40
    public string getMessage()
    {

        return "mainCdnType" + mainCdnType + ":" + subCdnType;
    }
}
