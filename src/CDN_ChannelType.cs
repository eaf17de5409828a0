using UnityEngine;

/// <summary>
/// CDN 支持的渠道类型
/// </summary>
public enum CDN_ChannelType
{
    IOS = 0,   //IOS 海外
    GP = 1,    //谷歌
    TAPTAP = 2,//GP 官网
    CN = 3,    //国内
    BASE = 4,  //通用配置
    BASE_CN = 5,  //国内通用配置

}
