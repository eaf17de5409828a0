using System;
using System.Text;

public class NetUtil
{
    /// <summary>
    /// Milliseconds since 1970-01-01 UTC.
    /// </summary>
    public static long GetTimeStamp()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    /// <summary>
    /// A nick name as typed, less what would break its label or the requests that carry it: the
    /// brackets of NGUI colour tags, quotes, backslashes, line breaks and tabs, and the characters
    /// the game's font lacks (emoji and others outside the basic plane).
    /// </summary>
    public static string replaceSpecialString(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder(str.Length);
        foreach (char c in str)
        {
            if ("[]\"'\\".IndexOf(c) < 0 && !char.IsControl(c) && !char.IsSurrogate(c))
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// A server reply made fit for JsonMapper: the line breaks and tabs taken out.
    /// </summary>
    public static string replaceString(string str)
    {
        if (str == null)
        {
            return string.Empty;
        }
        return str.Replace("\r", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty);
    }
}
