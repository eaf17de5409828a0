/*
 * Handles the server-side configuration as JSON. GzConfigItem holds the settings with local
 * defaults, and GzConfigInterface can write any config object to a versioned text file.
 * GzConfigManager.Check parses server JSON and applies the ad-interval setting to AdsManager.
 */
using UnityEngine;
using System;
using System.IO;
using LitJson;

/// <summary>
/// 更配置
/// </summary>
public abstract class GzConfigInterface
{
    public string edition_var = "1.0";
    public GzConfigInterface(string _var)
    {
        edition_var = _var;
    }
    public string getEditionVar()
    {
        return edition_var;
    }
    /// <summary>
    /// Writes toJson() output to arrow_&lt;edition_var&gt;.txt under the relative Assets path; with
    /// edition "1.0" that is arrow_1.0.txt. Any existing file is deleted first, and the directory
    /// must already exist.
    /// </summary>
    public void toFile()
    {
        //平台配置
        string file_name = "arrow_" + getEditionVar().ToString() + ".txt";
        string file_path = "Assets/alridor/gzconfig/gzConfigData/" + file_name;

        string str = toJson();
        if (File.Exists(file_path))
        {

            File.Delete(file_path);

        }
        File.WriteAllText(file_path, str);
    }
    public string toJson()
    {
        return JsonMapper.ToJson(this);
    }
    public abstract string getMessage();

}
/// <summary>
/// 服务器存储的配置文件的实体类，此类只能先从本地创建字段然后通过策划上传到服务器
/// </summary>
public class GzConfigItem : GzConfigInterface
{
	public int AD_INSERT_AD_OF_GAME_OVER_COUNT = 3;//游戏结束插屏广告的局数


    public GzConfigItem()
        : base("1.0")
    {
    }

    public override string getMessage()
    {
		return "AD_INSERT_AD_OF_GAME_OVER_COUNT" + AD_INSERT_AD_OF_GAME_OVER_COUNT;
    }
}

/// <summary>
/// 配置管理处理类，读取服务器上的字段；同时附加改配置需要改变的逻辑
/// </summary>
public class GzConfigManager
{
    public static void Check(string configData)
    {
        try
        {
            // Fields absent from the JSON keep their initialisers, so "{}" yields 3. Malformed
            // JSON throws into the catch, which leaves insertScreenIntervalNew unchanged.
            GzConfigItem response = JsonMapper.ToObject<GzConfigItem>(configData);
			AdsManager.insertScreenIntervalNew = response.AD_INSERT_AD_OF_GAME_OVER_COUNT;
			Debug.LogError("插屏广告次数为" + AdsManager.insertScreenIntervalNew);
        }
        catch (Exception)
        {
            Debug.LogError("配置出错");
        }
    }
}
