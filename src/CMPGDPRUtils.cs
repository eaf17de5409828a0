using System;
using UnityEngine;

/// <summary>
/// The GDPR consent bridge. The Java side shows the consent dialog where GDPR is enforced and
/// answers through UnitySendMessage to OnGDPRResult ("1" agreed); an agreement is kept so that
/// the dialog is not asked for again.
/// </summary>
public class CMPGDPRUtils : MonoBehaviour
{
    static CMPGDPRUtils _instance;

    public Action<bool> onAgreeCallBack;

    AndroidJavaClass native = new AndroidJavaClass("com.unity.sdks.CMPGDPRUtils");

    public static CMPGDPRUtils Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("CMPGDPRUtils");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<CMPGDPRUtils>();
            }
            return _instance;
        }
    }

    public static void Initialize()
    {
        Instance.native.CallStatic("initialize", Instance.gameObject.name, "OnGDPRResult");
    }

    public bool checkIsGDPREnforcedCountry()
    {
        return native.CallStatic<bool>("checkIsGDPREnforcedCountry");
    }

    public void setGDPRAgreedAdStayInformed(bool agreed)
    {
        native.CallStatic("setGDPRAgreedAdStayInformed", agreed);
    }

    void OnGDPRResult(string result)
    {
        bool agree = result == "1";
        if (agree)
        {
            PlayerPrefs.SetInt("GDPR_HAD_AGREED", 1);
        }
        if (onAgreeCallBack != null)
        {
            onAgreeCallBack(agree);
        }
    }
}
