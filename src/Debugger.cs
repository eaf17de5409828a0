using UnityEngine;

/// <summary>
/// The game's log and its test switches. A release build keeps them all off (TestPackage checks
/// ifLog); errors are always logged.
/// </summary>
public class Debugger
{
    public static bool ifLog = false;

    /// <summary>Shows the battle's skill test input and buttons.</summary>
    public static bool ifShowSkill = false;

    /// <summary>Shows the test button on the start screen.</summary>
    public static bool ifStartUIShowTesting = false;

    /// <summary>The client version the requests carry.</summary>
    public static string cv = Application.version;

    /// <summary>The system the requests name.</summary>
    public static string systemType = Application.platform == RuntimePlatform.IPhonePlayer ? "ios" : "android";

    public static void Log(object message)
    {
        if (ifLog)
        {
            Debug.Log(message);
        }
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
}
