/*
 * Resolves the CDN config for the running channel and loads it. Both the URL and the yes/no on CDN
 * use come from GzChannelCdnSupportManager's current support row. GetCdnOfWWW downloads that URL
 * in a coroutine, reports timing and validity through FentaRel, parses the JSON into GzCdnData,
 * stores it, and notifies UserDataManager. getCdnData returns defaults until a download parses.
 * Helpers also write the current data to a local file and build a report of every channel's CDN
 * row.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;
using System.IO;
public class GzCdnManager : Singleton<GzCdnManager> {
    public const bool LOCAL_CDN = false;
    public bool TEST_CDN = true;
    //判断是否使用cdn 主要根据当前渠道和用户的渠道
    public bool canCdnLofic() {
		return Singleton<GzChannelCdnSupportManager>.Instance.getCurCdnSupportItem().canCDN();
    }

    private string getChannelPathOfChannel(ChannelType ct)
    {
        string path = "arrow";


        // Example: TapTap gives arrow_TapTap_every_day.txt, which is lowered to
        // arrow_taptap_every_day.txt; WriteCdnConfigFile only passes TapTap.
        if (ct == ChannelType.Ios || ct == ChannelType.GP || ct == ChannelType.TapTap)
        {
            path = path + "_" + ct.ToString();
        }
        else if (ct == ChannelType.CN)
        {
            path = path + ChannelType.CN.ToString() + "_base";
        }
        else
        {
            path = path + ChannelType.TapTap.ToString();
        }
        path = path + "_every_day.txt";
        return path.ToLower();
    }
    #region 方法
    public string getCdnFullPath()
    {
       return Singleton<GzChannelCdnSupportManager>.Instance.getCurCdnSupportItem().path;
    }
    public string getMessage()
    {
        StringBuffer sb = new StringBuffer();
        sb.append("当前渠道信息是" + Singleton<GzChannel>.Instance.getMessage());
        sb.append("是否支持CDN" + canCdnLofic());
        sb.append("地址" + getCdnFullPath());
        return sb.getMessage();
    }
    #endregion
    #region 存储主cdn的数据
    private GzCdnData cdnData = new GzCdnData();
    public GzCdnData getCdnData() { return cdnData; }
    public void setCdnData(GzCdnData _cdnData) { cdnData = _cdnData; }
    #endregion
    #region 通过文件存取CDN文件
    /// <summary>
    /// 方便发布时 一次性生成所有渠道的cdn文件
    /// </summary>
    public void WriteCdnConfigFile()
    {
        string path = "c:/arrow/cdn/";

        DirectoryInfo dir = new DirectoryInfo(path);

        // Creates the output folder on first use, so File.WriteAllText does not fail on a missing
        // directory.
        if (!dir.Exists)
        {
            dir.Create();
        }

        path += getChannelPathOfChannel(ChannelType.TapTap);


		string str = JsonMapper.ToJson(getCdnData ());

        File.WriteAllText(path, str);
    }
    #endregion
    #region 读取cnd数据方法
    
    /// <summary>
    /// 通过WWW类得到cdn数据
    /// </summary>
    public void GetCdnOfWWW()
    {
        StartCoroutine(getWWWCdnData());
    }
    IEnumerator getWWWCdnData()
    {
        float startTme = Time.time;
        string url = getCdnFullPath();
        
		using (WWW www = new WWW (url)) {

		
		
				// Suspends the coroutine until the download finishes or fails.
				yield return www;
				string configData = www.text;//通过协程，如果text出问题会报异常
                float endTime= Time.time;
                // Elapsed seconds truncated to one decimal: 1.37 s becomes (int)13.7 = 13, then
                // 1.3.
                float useTime=(int)((endTime - startTme)*10) * 0.1f;

                // A response counts as valid only if it contains the protocol_63_read_type key. On
                // failure the error events are sent, but parsing is still attempted below.
                if (!GzChannelCdnSupportManager.CheckWWWDataIsSuccess(configData))
                {
                    //被劫持或是伪链接
                    FentaRel.TKEventOfValue("TK_CDN_ERROR", url);
                    FentaRel.TKEventOfValue("TK_CDN_ERROR_TIME", useTime.ToString());


                }
                else {
                    FentaRel.TKEvent("TK_CDN_SUCCESS");
                }
				try {
				GzCdnData data = JsonMapper.ToObject<GzCdnData> (configData);
					// A null parse result is replaced with defaults, so this path never stores
					// null.
					if (data == null)
					{
						data = new GzCdnData();
					}
					setCdnData (data);
                    //触发事件
                    Singleton<UserDataManager>.Instance.loadConfigOfCdnEnd();
                    FentaRel.TKEventOfValue("TK_CDN_SUCCESS_USE_TIME", useTime.ToString());

				} catch (Exception e) {
				// If parsing throws, cdnData keeps its previous value and loadConfigOfCdnEnd is
				// not called.
				Debug.LogException (e);
                Debug.LogError("读取CDN出错");
                FentaRel.TKEventOfValue("TK_CDN_PARSE_EXCEPTION", url);

			}

		}
    }
    #region 获取所有cdn数据，读表看所有渠道是否是cdn
    
    /// <summary>
    /// 获取当前CDN信息，以及渠道信息，行数等等
    /// </summary>
    public string getAllCdnMessage(){
		StringBuffer sb=new StringBuffer ();
		// Overseas channels are checked with an empty sub-channel, then every CN sub-channel from
		// allCnChannel is checked.
		ChannelType[] types = { ChannelType.GP,ChannelType.Ios,ChannelType.TapTap };
		
		string mainChannel;
		string subChannel=string.Empty;
		string content;
		foreach (ChannelType channelType in types) {
			mainChannel=channelType.ToString();
			content=checkChannelCdn(mainChannel,subChannel);
			sb.append(content);
        }
		for(int i=0;i<Singleton<GzChannelCdnSupportManager>.Instance.allCnChannel.Length;i++)
		{
			mainChannel=ChannelType.CN.ToString();
			subChannel=Singleton<GzChannelCdnSupportManager>.Instance.allCnChannel[i];
			content=checkChannelCdn(mainChannel,subChannel);
			sb.append(content);
		}
		       
		return sb.getMessage();
	}
	/// <summary>
	/// 检查一个渠道的CDN配置
	/// </summary>
	/// <param name="mainChannel">Main channel.</param>
	/// <param name="subChannel">Sub channel.</param>
	private string checkChannelCdn(string mainChannel,string subChannel){

		StringBuffer sb=new StringBuffer ();
		mainChannel=mainChannel.ToLower();
		subChannel=subChannel.ToLower();
		sb.append("主渠道"+mainChannel+"子渠道"+subChannel);
		// Looks only at rows already in allChannelList. Before getChannelList or
		// getCurCdnSupportItem has run, every lookup here and both fallbacks return null.
		GzChannelCdnSupportItem csItem= Singleton<GzChannelCdnSupportManager>.Instance.getChannelCDNSupportItem(mainChannel,subChannel);
		if(csItem==null)
		{
			sb.append("不支持专属CDN");
			// Compares lowercase names, since mainChannel was lowered above: CN rows fall back to
			// the base_cn row, all others to the base row.
			if(mainChannel==ChannelType.CN.ToString().ToLower())
			{
				sb.append("使用国内CDN默认配置");
				csItem=Singleton<GzChannelCdnSupportManager>.Instance.getBaseCNCdnSupportItem();
				
			}
			else{
				sb.append("使用非国内CDN默认配置");
				csItem=Singleton<GzChannelCdnSupportManager>.Instance.getBaseCdnSupportItem();
			}
		}
		else{
			sb.append("支持专属CDN");
		}
		if(csItem==null){
			sb.append("仍然为空 有问题 ，请检查表");
		}
		else {
			if(csItem.canCDN())
			{
				sb.append("支持CDN");
			}
			else{
				sb.append("不支持CDN");
			}
			sb.append("下载地址"+csItem.path);
		}
		return sb.getMessage ();
        
    }
    #endregion
    #region 通过c#写CDN文件 

    #endregion

    #endregion


}
