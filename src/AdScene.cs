/*
 * Test scene controller for an ad SDK. Its button handlers initialise the SDK, preload ads and
 * play rewarded, interstitial and interstitial-video scenes through YOMOB_Manager, then refresh a
 * UILabel with the manager's status text. Start publishes the component through the static
 * instance. index picks which rewarded scene getSceneName returns, and Btn_Next cycles it. Every
 * play handler chooses playTest or play from the static isTest flag.
 */
using UnityEngine;
using System.Collections.Generic;
public class AdScene : MonoBehaviour {
    //单列
    public static AdScene instance = null;
    //视频场景名称
    private List<string> videoName = new List<string> { YOMOB_ModeSceneName.getScene(), "VIDEO_SCENE_ID_2" };
    //插屏场景
    private List<string> insertScene = new List<string> { "INSERT_SCENE_ID"};
    //插屏视频场景
    private List<string> insertSceneVideo = new List<string> { "INSERT_VIDEO_SCENE_ID" };
    //banner场景名称
    private List<string> banner = new List<string> { "Banner", "BANNER_SCENE_ID_2", "BANNER_SCENE_ID_3" };
    //当前场景的
    public int index = 0;
    /// <summary>
    /// Copied once from YOMOB_Manager.isTest when this class is first initialised, so the value is
    /// not re-read afterwards.
    /// </summary>
    public static  bool isTest =YOMOB_Manager.isTest;
    /// <summary>
    /// Must be assigned in the inspector, because Btn_PrintSta writes to it after every button
    /// action.
    /// </summary>
    public UILabel lbl;
    // Use this for initialization
    void Start() {
        instance = this;
    }

    // Update is called once per frame
    void Update() {

    }
    /// <summary>
    /// 初始化sdk
    /// </summary>
    /// <param name="go"></param>
    public void Btn_Init(GameObject go)
    {
        YOMOB_Manager.init();
        YOMOB_Manager.initListener();
        Btn_PrintSta();
    }
    /// <summary>
    /// 预加载广告
    /// </summary>
    /// <param name="go"></param>
    public void Btn_PreLoad(GameObject go)
    {
      
        YOMOB_Manager.preloadAd();
        Btn_PrintSta();
    }
    /// <summary>
    /// 播放激励
    /// </summary>
    /// <param name="go"></param>
    public void Btn_PlayAD(GameObject go)
    {
        if (isTest)
        {
            Debug.LogError("测试状态 ");
            YOMOB_Manager.playTest(getSceneName());
        }
        else
        {
            Debug.LogError("正式状态 ");
            YOMOB_Manager.play(getSceneName());
        }
        Btn_PrintSta();
    }
    /// <summary>
    /// 播放插屏
    /// </summary>
    /// <param name="go"></param>
    public void Btn_PlayInsertAD(GameObject go)
    {
        if (isTest)
        {
            // The interstitial-video and interstitial buttons always use the first entry of their
            // one-item lists.
            YOMOB_Manager.playTest(insertSceneVideo[0]);
        }
        else
        {
            YOMOB_Manager.play(insertSceneVideo[0]);
        }
        Btn_PrintSta();
    }
    /// <summary>
    /// 播放插屏
    /// </summary>
    /// <param name="go"></param>
    public void Btn_PlayInsert(GameObject go)
    {
        if (isTest)
        {
            YOMOB_Manager.playTest(insertScene[0]);
        }
        else
        {
            YOMOB_Manager.play(insertScene[0]);
        }
        Btn_PrintSta();
    }
    /// <summary>
    /// 播放banner
    /// </summary>
    /// <param name="go"></param>
    public void Btn_PlayBanner(GameObject go)
    { 
    
    
    }
    public string getSceneName()
    {
        // Starting from the first scene means an out-of-range index, such as 5 or -1 set in the
        // inspector, falls back to videoName[0] instead of throwing.
        string name = videoName[0];
        if (index >= 0 && index < videoName.Count)
        {
           name=videoName[index];
        }
        Debug.LogError("当前广告场景index" + index);
        return name;
    }
    public void Btn_PrintSta()
    {
        lbl.text = YOMOB_Manager.sta.getMessage();
    }
    public void Btn_Next()
    {
        // Wraps around: with two video scenes, index goes 0 → 1 → 0.
        index++;
        if (index >= videoName.Count) {
            index = 0;        
        }
        Btn_PrintSta();
    }
    public int getIndex()
    {
        return index;
    }
    public void Btn_OpenDebug()
    {
        YOMOB_Manager.setDebug(true);

    }

}
