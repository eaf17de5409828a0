/*
 * Common server reply fields, plus a virtual encode that writes any subclass as JSON through
 * LitJson.
 */
using UnityEngine;

public class ServerDataBaseContent
{
    public int key = 0;
    public int code = -1;
    public string message = string.Empty;    
}

public class Serialize
{
    public virtual string encode()
    {
        return LitJson.JsonMapper.ToJson(this);
    }
}
