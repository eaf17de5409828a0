using LitJson;

public static class JsonCheck
{
    /// <summary>Whether the JSON object has the key, as the scripts ask it of an answer.</summary>
    public static bool Contains(this JsonData data, string key)
    {
        return data != null && data.IsObject && data.ContainsKey(key);
    }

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
