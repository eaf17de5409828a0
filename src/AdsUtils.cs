/// <summary>
/// Asks the Java side whether an ad network (AdsManager.CHANNEL_*) has an ad for a scene.
/// </summary>
public class AdsUtils
{
    public static bool adCanShow(AdsManager.AD_SENCE scene, int channel)
    {
        return Singleton<AndroidNativeUtils>.Instance.Call_bool("adCanShow", channel, (int)scene);
    }
}
