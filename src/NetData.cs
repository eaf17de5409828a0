/// <summary>
/// One answer handed to a request's callback: the request's key, whether it succeeded, the body
/// text (or the error text when no body came) and the status code (600 when nothing answered).
/// </summary>
public class NetData
{
    public string _key;
    public bool _isSuccess;
    public string _data = string.Empty;
    public long _errorCode;

    public NetData(string key, bool isSuccess, string data, long errorCode)
    {
        _key = key;
        _isSuccess = isSuccess;
        _data = data ?? string.Empty;
        _errorCode = errorCode;
    }
}
