using UnityEngine;
using LitJson;
//滚动条数据协议

/*协议介绍
 * Response. 成功 
 * {   
 *      data:{
 *              markee:
 *           }
 *      ... 通用信息    //uid的也会通过通用数据带过去
 * }  
 * 
 * 
 * Request. 成功
 * { 
 *     通用信息
 * } 
 *  */


//接口sync
public class MarqueeServerInfo : ServerDataBaseContent
{
    public MarqueeInfo data;
}

/// <summary>
/// Holds the scrolling-banner text; an absent value stays an empty string.
/// </summary>
public class MarqueeInfo 
{
    public string value = string.Empty;  
}
