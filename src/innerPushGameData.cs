/// <summary>A promoted game from the native layer's inner-push card data.</summary>
public class innerPushGameData
{
    public string pkg_name;
    public string title;
    public string subtitle;
    public string icon_image_path;
    public string show_card_red_dot = "0";

    public string getJsonString()
    {
        return LitJson.JsonMapper.ToJson(this);
    }
}
