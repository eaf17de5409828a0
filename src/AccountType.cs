/// <summary>
/// Identifies which kind of login account a player uses; values 0–6 are named per sign-in source,
/// while 11–20 carry only generic TYPE names.
/// </summary>
public enum AccountType
{
    ANONYMOUS = 0,              // 匿名账号,手机注册账号
    REGISTERED = 1,             // 限时帐号(10分钟)
    SINA_WEIBO = 2,             // 新浪微博帐号
    QQ = 3,                     // qq帐号
    QQ_WEIBO = 4,               // QQ微博
    ND91 = 5,                   // 91帐号
    WEIXIN = 6,                 // 微信

    TYPE1 = 11,
    TYPE2 = 12,
    TYPE3 = 13,
    TYPE4 = 14,
    TYPE5 = 15,
    TYPE6 = 16,
    TYPE7 = 17,
    TYPE8 = 18,
    TYPE9 = 19,
    TYPE10 = 20,
}
