using UnityEngine;

public class WMSDKUtils : MonoBehaviour
{ 
    private static WMSDKUtils _instance;

    public static WMSDKUtils Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject().AddComponent<WMSDKUtils>();
                _instance.gameObject.name = "WMSDKUtils";
                DontDestroyOnLoad(_instance.gameObject);
            }          
            return _instance;
        }
    }
    void Awake()
    {
      
    }

	
	[System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "_initWMSDK")]
    public static extern void _initWMSDK();//初始化WM-SDK



	[System.Runtime.InteropServices.DllImport("__Internal", EntryPoint="_isChinaUser")]
	public static extern bool _isChinaUser();
    

	[System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "_canShowWMVideo")]
    public static extern bool _canShowWMVideo();

	[System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "_showWMVideo")]
    public static extern void _showWMVideo();

    public void InitWMSDK()
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        _initWMSDK();
#else
#endif
    }

	public bool IsChinaUser()
	{
#if UNITY_IPHONE && !UNITY_EDITOR
		return _isChinaUser();
#else
		return false;
#endif
	}

    public bool CanShowWMVideo()
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        return _canShowWMVideo();
#else
		return false;
#endif
    }

    public void ShowWMVideo()
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        _showWMVideo();
#else
#endif
    }

    //IOS回调
	public void RewardedVideoAdDidLoad(string message)
    {
		Debug.Log("RewardedVideoAdDidLoad");
    }

	public void RewardedVideoLoadFail(string message)
    {
		Debug.Log("RewardedVideoLoadFail");
    }

	public void RewardedVideoAdWillVisible(string message)
    {
		Debug.Log("RewardedVideoAdWillVisible");
    }

    /**播放结束**/
    public void RewardedVideoAdDidPlayFinish(string message)
    {
        Debug.Log("RewardedVideoAdDidPlayFinish");
    }

    /**游戏应该开始奖励**/
	public void RewardedVideoShouldReward(string message)
    {
		if(message == "success")
		{
			//开始发放奖励
			Singleton<AdsManager>.Instance.showLoginVideoComplete();
		}
        Debug.Log("RewardedVideoShouldReward");
    }

    public void RewardedVideoAdServerRewardDidFail(string message)
    {
        Debug.Log("RewardedVideoAdServerRewardDidFail");
    }

    public void RewardedVideoAdServerRewardDidSucceed(string message)
    {
        Debug.Log("RewardedVideoAdServerRewardDidSucceed");
    }
}
