/*
 * Tool that writes CDN config JSON files into a fixed local folder, one file per channel.
 * Inspector booleans act as one-shot triggers polled in Update. They write a single file from the
 * inspector's cdnData, write one file per row of a tab-separated table resource, or log the CDN
 * report for every channel and start URL checks. File names come from the main and sub channel
 * held in the two type fields, which each write sets first.
 */
using UnityEngine;

using System;
using LitJson;
using System.IO;
public class GzCdnWriteFileTools : MonoBehaviour {

    public CDN_ChannelType cdnChannelType = CDN_ChannelType.TAPTAP;
    private string cdnMainChannelType;
    public string cdnSubType="no";
    public bool writeFile;
	public bool writeAllFile;
	public bool toItem;
	public bool printAllCDNMessage;
	
	public GzCdnData cdnData=new GzCdnData();
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (writeFile)
        {
            writeFile = false;
            writeFileLogic();
        }
		if (writeAllFile) {
			writeAllFile=false;
			writeCDNOfTable();
		
		}
		if (printAllCDNMessage) {
			printAllCDNMessage=false;
			Debug.LogError(Singleton<GzCdnManager>.Instance.getAllCdnMessage());
            Singleton<GzChannelCdnSupportManager>.Instance.checkWWWCdnMessage();
		}

    }
    public void writeFileLogic()
    {
     
        // Uses the enum name as the main type but keeps whatever cdnSubType holds, and unlike the
        // table path it does not create the folder.
        cdnMainChannelType = cdnChannelType.ToString();
        Debug.LogError(getWriteFilePath());
        Debug.LogError(getWriteContent());
        File.WriteAllText(getWriteFilePath(), getWriteContent());
        
    }
    public void writeFileLogic(GzCdnData data)
    {
        // Overwrites cdnSubType, so a later single-file write reuses the last table row's sub type
        // unless it is reset.
        cdnMainChannelType = data.mainCdnType;
        cdnSubType = data.subCdnType;
        Debug.LogError(getWriteFilePath());
        Debug.LogError(getWriteContent());
        FileInfo fileinfo = new FileInfo(getWriteFilePath());
        if (!fileinfo.Directory.Exists)
        {
            fileinfo.Directory.Create();
        }
        File.WriteAllText(getWriteFilePath(), getWriteContent(data));

    }
    public string getWriteContent()
    {

        return getWriteContent(cdnData);
    }
    public string getWriteContent(GzCdnData data) {
        return JsonMapper.ToJson(data);
    }
    public string getFileName()
    {
        // Example: main CN with sub Xiaomi gives arrow_cn_xiaomi_every_day.txt, and TAPTAP gives
        // arrow_taptap_every_day.txt.
        string fileName = "arrow_";
        string mainLowStr = cdnMainChannelType.ToLower();

        fileName = fileName + mainLowStr;
        // Tests cdnMainChannelType, so a table row whose main type is CN gets the sub-channel suffix.
        if (mainLowStr == CDN_ChannelType.CN.ToString().ToLower())
        {
            fileName = fileName + "_" + cdnSubType.ToLower();
        }
        else
        {

        }

        fileName = fileName + "_every_day.txt";
        return fileName;
    }
    public string getDirpath()
    {
        return "c:/arrow/cdn/";
    }
    public string getWriteFilePath()
    {

        return getDirpath() + getFileName();
    }

	public void writeCDNOfTable(){
		GzCdnData data=new GzCdnData();
		
		TextAsset txt =(TextAsset)Resources.Load("CSV/clienyt_channel_cdn_config_data");
		
		string txtData = txt.text;
		
		string[] content = txtData.Split('\n');//读取出来是一长串字符串
		
		Debug.LogError("准备写CDN 共有"+(content.Length-1).ToString()+"条数据");
		
		// Row 0 is the header, and the last split element is never processed, so a final row
		// without a trailing newline is dropped. Each row needs at least seven tab-separated
		// columns, and column 0 is unused. A non-numeric value in columns 4 to 6 makes int.Parse
		// throw and stops the loop.
		for (int i = 1;i<content.Length-1;i++)
		{
				if(content[i]==string.Empty){
				       continue;
				}
			  string[] str = content[i].Split('\t');//row代表行，row【0】代表字段ID
			   data=new GzCdnData();

				
			    data.mainCdnType=str[1];
				data.subCdnType=str[2];
				data.cdn_version=str[3];
				data.protocol_63_read_type=int.Parse(str[4]);
				data.protocol_63_version=int.Parse(str[5]);
				// Only the value 1 turns the over-40 flag on; any other number leaves it false.
				data.protocol_63_over_send_40=int.Parse(str[6])==1;


				Debug.LogError ("写数据"+data.getMessage());
				
				writeFileLogic(data);


		}


	}


   

}
