/*
 * Maps the running channel to a row of a CDN support table. GzChannelCdnSupportItem is one row:
 * channel, sub-channel, support code and config URL, where code 1 means the CDN is used. The
 * manager loads the tab-separated table resource into allChannelList, resolves and caches the
 * current channel's row with a base or base_cn fallback, and answers exact channel lookups. It can
 * also download every row's URL and log whether the content looks like a valid config.
 * GzCdnManager takes both its URL and its CDN switch from the current row.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
//渠道对应cdn是否支持的数据条目
public class GzChannelCdnSupportItem {
	
	public string  channelType;
	public string  subType;
	public int supportType;
	public string  path;
	public GzChannelCdnSupportItem (){}
	
	public string getMessage()
	{
		
		
		return "channelType"+channelType+" : "+subType+" : "+supportType+" : "+path;
	}
	public bool canCDN(){
		return supportType==1;
	}

	
	
}
public class GzChannelCdnSupportManager : Singleton<GzChannelCdnSupportManager> {
	#region 静态常量
	/// <summary>
	/// Channel names of the fallback rows; they are matched with an empty sub-channel.
	/// </summary>
	public const string  BASE_CHANNEL="base";
	public const string  BASE_CN_CHANNEL="base_cn";
    #endregion
	#region 全局成员变量
	//当前平台和当前平台对应的子平台
	private GzChannelCdnSupportItem curCdnDataItem;
	//主平台的配置文件，不包含国内
	private GzChannelCdnSupportItem baseCdnDataItem;
	//国内版平台的基本配置，国内版平台的主平台时使用次选项
    private GzChannelCdnSupportItem baseCNCdnDataItem;
	 /// <summary>
	 /// CN sub-channel names that GzCdnManager.getAllCdnMessage iterates for its report.
	 /// </summary>
	 public  string[] allCnChannel = new string[]{"unicom","chinamobile","zte","telecom","baidu_91","baidu_zhushou","baidu_duoku","baidu_tieba","xiaomi","toutiao","bzhan","jiuyou","wdj","youku","oppo","lenovo","huawei","sisanjj","gionee","vivo","coolpad","meizu","yingyongbao","qqbrowser","txphone","yyh"};
	#endregion

    private List<GzChannelCdnSupportItem> allChannelList=new List<GzChannelCdnSupportItem>();

	#region 读表取值
	public List<GzChannelCdnSupportItem> getChannelList(){
        // Loads only while the list is empty, so the table is parsed once; a table with no data
        // rows is parsed again on every call.
        if (allChannelList.Count == 0)
        {
            //如果渠道列表为空，则初始化
            TextAsset txt = (TextAsset)Resources.Load("CSV/client_channel_cdn_config");

            string txtData = txt.text;

            string[] content = txtData.Split('\n');//读取出来是一长串字符串

            allChannelList.Clear();
            GzChannelCdnSupportItem item;
            // Skips the header row and the final split element. Each row needs at least five
            // tab-separated columns, and column 0 is unused.
            for (int i = 1; i < content.Length - 1; i++)
            {


                if (content[i] == string.Empty)
                {
                    continue;
                }
                string[] str = content[i].Split('\t');//row代表行，row【0】代表字段ID

                item = new GzChannelCdnSupportItem();
                // Channel and sub-channel are lowercased so they match the lowercased enum names
                // used by the lookups.
                item.channelType = str[1].ToLower();
                 item.subType = str[2].ToLower();
                    item.supportType = int.Parse(str[3]);
                    // Trim strips surrounding whitespace from the URL, including a trailing
                    // carriage return.
                    item.path = str[4].Trim();




                allChannelList.Add(item);
            }
        }
        return allChannelList;
	}

	/// <summary>
	/// 得到对应的渠道的数据文件，如果没有，则返回null
	/// </summary>
	/// <returns>The cdn support item.</returns>
	/// <param name="mainChannel">Main channel.</param>
	/// <param name="subChannel">Sub channel.</param>
	public GzChannelCdnSupportItem getChannelCDNSupportItem(string mainChannel,string subChannel){

		GzChannelCdnSupportItem retVal=null;
		// Scans allChannelList as it stands, without loading it, and returns the first row
		// matching both names exactly, or null.
		foreach(GzChannelCdnSupportItem item in allChannelList){
			if(mainChannel==item.channelType){
				if(subChannel==item.subType){
					return item;
				}
			}
		}


		return retVal;
    }
    public GzChannelCdnSupportItem getBaseCdnSupportItem() {
        // Base rows therefore need an empty sub-channel column to be found.
        return getChannelCDNSupportItem(BASE_CHANNEL, string.Empty);
    }
    public GzChannelCdnSupportItem getBaseCNCdnSupportItem() {
        return getChannelCDNSupportItem(BASE_CN_CHANNEL, string.Empty);
    }
    /// <summary>
    /// 得到当前CDN支持表的数据
    /// </summary>
    /// <returns></returns>
    public GzChannelCdnSupportItem getCurCdnSupportItem() {
        StringBuffer sb = new StringBuffer();
        // The result is cached: after the first non-null answer the table is not scanned again,
        // while a null result is recomputed on the next call.
        if (curCdnDataItem == null)
        {
            string mainChannel;
            string subChannel = string.Empty;
            if (Singleton<GzChannel>.Instance.isUnity())
            {
                // In the editor the channel is forced to taptap, with no sub-channel.
                mainChannel = ChannelType.TapTap.ToString().ToLower();
                sb.append("当前是编辑器 修正为taptap平台");
                
            }
            else
            {
                mainChannel = Singleton<GzChannel>.Instance.getMainChannel().ToString().ToLower();
                sb.append("当前是其他平台" + mainChannel);
                //如果主cdn渠道是国内,在看是否子cdn是国内的某个
                if (Singleton<GzChannel>.Instance.getMainChannel() == ChannelType.CN)
                {

                    // Only CN looks up a sub-channel; other channels are matched by main channel
                    // alone below.
                    subChannel = Singleton<GzChannel>.Instance.getSubChannel().ToString().ToLower();
                    sb.append("并且是国内渠道 子渠道是" + subChannel);
                    
                }
            }
            //1初始化支持平台列表
            if (allChannelList.Count == 0)
            {
                allChannelList = this.getChannelList();
            }

            foreach (GzChannelCdnSupportItem item in allChannelList)
            {
                // Base rows are recorded as fallbacks and never chosen directly. Because the loop
                // may break on a match first, these fields are only certain to be set when no
                // match is found.
                if (item.channelType == BASE_CHANNEL)
                {
                    baseCdnDataItem = item;
                    sb.append("遇到主渠道基类");
                    continue;
                }
                else if (item.channelType == BASE_CN_CHANNEL)
                {
                    baseCNCdnDataItem = item;

                    sb.append("遇到国内渠道基类");
                    continue;
                }
                if (item.channelType == mainChannel)
                {
                    // Example: a CN build on sub-channel xiaomi takes the cn/xiaomi row; a CN row
                    // with another sub-channel is passed over and the scan continues.
                    if (mainChannel == ChannelType.CN.ToString().ToLower())
                    {
                        //继续寻找子平台有没有国内对应的子平台
                        if (item.subType == subChannel)
                        {
                            sb.append("主渠道是国内 并且子渠道相同"+item.subType);
                            curCdnDataItem = item;
                            break;
                        }
                    }
                    else
                    {
                        curCdnDataItem= item;
                        sb.append("主渠道非国内"+mainChannel);
                        break;
                    }
                }

            }
            if (curCdnDataItem == null)
            {
                // The fallback choice follows isCnChannel rather than mainChannel, and the result
                // is still null if the table has no such base row.
                if(Singleton<GzChannel>.Instance.isCnChannel()){
                
                    curCdnDataItem=baseCNCdnDataItem;
                    sb.append(" 都没有找到 并且主渠道是国内 应用国内基类"+Singleton<GzChannel>.Instance.getSubChannel()+",");
                }
                else {
                    curCdnDataItem = baseCdnDataItem; 
                    sb.append(" 都没有找到 并且主渠道不是国内 应用主基类"); 
                }

            }

        }
        return curCdnDataItem;
    }
    /// <summary>
    /// 得到当前cdn平台的消息列表，不包括当前平台
    /// </summary>
    /// <returns></returns>
    public string getMessage() {
        StringBuffer sb = new StringBuffer();
        sb.append("GzChannelCdnSupportMessage 共" + allChannelList.Count + "个");
        for(int i=0;i<allChannelList.Count;i++)
        {
            sb.append("第"+i+"个"+allChannelList[i].getMessage());
        }
        return sb.getMessage();
    }

	/// <summary>
	/// 检查所有CDN数据是否是可用的
	/// </summary>
	public void checkWWWCdnMessage()
	{
		// Iterates only rows already loaded. Each row gets its own coroutine, so results are
		// logged in completion order.
		for(int i=0;i<allChannelList.Count;i++)
		{
			startCheckOneChannel(allChannelList[i]);
		}
	}
	/// <summary>
	/// 公共接口 检查一个是否有用方法
	/// </summary>
	/// <param name="item">Item.</param>
	public void startCheckOneChannel(GzChannelCdnSupportItem item)
	{
	
		StartCoroutine (checkOneChannel(item));
	}
	IEnumerator checkOneChannel(GzChannelCdnSupportItem item)
	{		
		using (WWW www = new WWW (item.path)) {

				yield return www;
				string configData = www.text;//通过协程，如果text出问题会报异常

				try {
					StringBuffer sb=new StringBuffer ();
					sb.append("主渠道"+item.channelType+"子渠道"+item.subType+"地址"+item.path);
					// Uses the same key test as the live download; invalid responses are logged
					// with their full content.
					if(CheckWWWDataIsSuccess(configData))
					{
						sb.appendOfColor("有效","00ff00");
					}
					else{
						sb.appendOfColor("无效","FF0000");
						sb.append("内容为");
						sb.append(configData);
						sb.append("结束");
					}
					Debug.LogError (sb.getMessage ());
				} catch (Exception e) {
					Debug.LogException (e);
					Debug.LogError("读取CDN出错");
    
				}
			}


	}
    /// <summary>
    /// 检查并且验证什么文件可读
    /// </summary>
    /// <param name="wwwContent"></param>
    /// <returns></returns>
    public static bool CheckWWWDataIsSuccess(string wwwContent)
    {
        // A substring test only: any text containing the protocol_63_read_type key passes, even if
        // it isn't valid JSON.
        return wwwContent.IndexOf("protocol_63_read_type") >= 0;
    }
	#endregion


}
