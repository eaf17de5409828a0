using LitJson;

/// <summary>
/// The body of a request to the game server: each encode adds a field (a second encode of a key
/// replaces its value), and getJsonString gives the JSON object, fields in the order encoded.
/// </summary>
public class JsonObject
{
    private JsonData m_data = new JsonData();

    public JsonObject()
    {
        m_data.SetJsonType(JsonType.Object);
    }

    public void encode(string key, string value)
    {
        m_data[key] = value == null ? null : new JsonData(value);
    }

    public void encode(string key, int value)
    {
        m_data[key] = value;
    }

    public void encode(string key, long value)
    {
        m_data[key] = value;
    }

    public string getJsonString()
    {
        return m_data.ToJson();
    }

    public override string ToString()
    {
        return getJsonString();
    }
}
