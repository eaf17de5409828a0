/// <summary>The settings panel's inner-push card, handed back to the native layer as JSON when tapped.</summary>
public class innerPushSettingGameData
{
    public string getJsonString()
    {
        return LitJson.JsonMapper.ToJson(this);
    }
}
