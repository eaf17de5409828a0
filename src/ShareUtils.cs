/*
 * Bridges to an Android share dialog through a Java object created in Start with this GameObject's
 * name and the method name CallBack, whose replies are appended to a numbered in-memory log
 * (1:..., 2:...). Awake publishes the instance in m_builder, and the share calls need Start to
 * have run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShareUtils : MonoBehaviour
{
    public static ShareUtils m_builder = null;
    public const string m_screenshot = "Screenshot.png";
    public const string m_info = "本游戏网址：http://baidu.com";
    int m_id = 0;
    List<string> m_texts = new List<string>();
    AndroidJavaObject m_androidObject;

    void Awake()
    {
        m_builder = this;
    }

    void Start()
    {
        m_androidObject = new AndroidJavaObject("com.unity.sdks.Share", gameObject.name, "CallBack");
    }

    public void DebugLog(string info)
    {
        m_id++;
        m_texts.Add(m_id + ":" + info);
    }

    public void OnShareText()
    {
        m_androidObject.Call("Show", "分享到", "分享到", m_info, string.Empty);
    }

    public void CaptureScreenshot()
    {
        Application.CaptureScreenshot(m_screenshot);
    }

    public void OnShareImage(float time=0f)
    {
        StartCoroutine(WaitScreenshot(time));
    }

    IEnumerator WaitScreenshot(float time)
    {
        // The delay gives a screenshot taken by CaptureScreenshot time to be written; on mobile
        // its relative file name resolves under persistentDataPath, the path shared here.
        yield return new WaitForSeconds(time);
        m_androidObject.Call("Show", "分享到", "分享到", string.Empty, Application.persistentDataPath + "/" + m_screenshot);
    }

    public void CallBack(string data)
    {
        DebugLog(data);
    }
}
