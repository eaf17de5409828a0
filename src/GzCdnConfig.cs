/*
 * Holds protocol 63 read-mode codes and a check for whether protocol 63 may exceed 40 consecutive
 * sends.
 */
using UnityEngine;

public class GzCdnConfig {
    public const int PROTOCOL_63_READ_TYPE_EVERY = 0;//协议 表示每次都读 
    public const int PROTOCOL_63_READ_TYPE_EVERY_DAY_ONE = 1;//协议 表示每天第一次读 
    public const int PROTOCOL_63_READ_TYPE_CDN = 2;//协议 表示使用cdn 
    public GzCdnConfig() { }
    public static bool canProtocol63OverSend40() {
        if (Singleton<GzCdnManager>.Instance.canCdnLofic())
        {
            return Singleton<GzCdnManager>.Instance.getCdnData().protocol_63_over_send_40;
        }
        // Channels without CDN support always allow it.
        return true;
    }
}
