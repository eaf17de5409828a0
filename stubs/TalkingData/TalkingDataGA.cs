// Stand-in for the TalkingData game analytics SDK's TalkingDataGA (the SDK can't be had here): each
// call logs its event and sends nothing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TalkingDataGA
{
    public static void OnStart(string appId, string channelId) { Debug.Log("TalkingData start, channel " + channelId); }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        Debug.Log("TalkingData event " + actionId + (parameters == null ? "" : " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value))));
    }
}
