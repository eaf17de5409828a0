using UnityEngine;

namespace Umeng {
	public class UMCommon {		
		public static void Init(string appkey, string channelId, DeviceType deviceType=DeviceType.Phone, string pushSecret=null) {
			#if UNITY_ANDROID
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
			AndroidJavaObject nUnityActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaClass _jc = new AndroidJavaClass("umeng.com.u3dcommon.UMU3DCommonSDK");
			_jc.CallStatic("init", nUnityActivity, appkey, channelId, (int)deviceType, pushSecret);
			#endif
		}

		public enum DeviceType
		{
			Phone = 0,
			Box = 1
		};
	}
}
