/// <summary>
/// 定义渠道类型
/// </summary>
public enum ChannelType
{
    //在CdnConfig中使用过

    /// <summary>
    /// 标准安卓
    /// </summary>
    Android = 0,

    /// <summary>
    /// IOS海外
    /// </summary>
    Ios = 1,

    /// <summary>
    /// 谷歌
    /// </summary>
    GP = 2,
    /// <summary>
    /// 官网
    /// </summary>
    TapTap = 3,

    /// <summary>
    /// 国内安卓
    /// </summary>
    CN = 4,
};
