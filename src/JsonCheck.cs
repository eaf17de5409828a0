using LitJson;

public class JsonCheck
{
    /// <summary>
    /// Whether the text is a whole JSON object or array, as the stored game config must be.
    /// </summary>
    public static bool IsJson(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        try
        {
            JsonData data = JsonMapper.ToObject(text);
            return data != null && (data.IsObject || data.IsArray);
        }
        catch (JsonException)
        {
            return false;
        }
    }
}
