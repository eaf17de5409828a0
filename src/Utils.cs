using System;
using System.IO;
using UnityEngine;

public class Utils
{
    /// <summary>In a 5v5 room the red team's heroes are entities 1 to 5, the blue team's 6 to 10.</summary>
    private const long TEAM_SIZE = 5;

    public static bool isRed(long entityId)
    {
        return entityId >= 1 && entityId <= TEAM_SIZE;
    }

    public static bool isBlue(long entityId)
    {
        return entityId > TEAM_SIZE && entityId <= 2 * TEAM_SIZE;
    }

    /// <summary>
    /// Teams exist only in the 5v5 modes, which never ask; elsewhere every hero plays for itself,
    /// so a hero's team is the hero alone.
    /// </summary>
    public static bool isMyTeam(Transform me, Transform other)
    {
        return me != null && me == other;
    }

    /// <summary>
    /// The heading of a direction on the map, in degrees counter-clockwise from the x axis.
    /// </summary>
    public static float getAngle(float x, float y)
    {
        return Mathf.Atan2(y, x) * Mathf.Rad2Deg;
    }

    /// <summary>The sprite of a hero's portrait.</summary>
    public static string GetHeroIconName(int skinId)
    {
        return "char_" + skinId;
    }

    /// <summary>The same, for a skin id kept as text in the skin table.</summary>
    public static string GetHeroIconName(string skinId)
    {
        return "char_" + skinId;
    }

    /// <summary>
    /// Fits a player's name to its label: a name wider than the label is cut and ends in "...".
    /// A wide (CJK) character takes a font size, any other half of one.
    /// </summary>
    public static void resetLabelText(UILabel label)
    {
        if (label == null || string.IsNullOrEmpty(label.text))
        {
            return;
        }
        string text = label.text;
        float used = 0;
        for (int i = 0; i < text.Length; i++)
        {
            used += text[i] >= 0x2E80 ? label.fontSize : label.fontSize * 0.5f;
            if (used > label.width)
            {
                label.text = text.Substring(0, Math.Max(0, i - 1)) + "...";
                return;
            }
        }
    }

    /// <summary>
    /// Appends a line, with the time, to the money log kept beside the saved data.
    /// </summary>
    public static void saveLog(string str)
    {
        try
        {
            File.AppendAllText(Path.Combine(Application.persistentDataPath, "log.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + str + Environment.NewLine);
        }
        catch (IOException e)
        {
            Debugger.LogError("saveLog: " + e.Message);
        }
    }
}
