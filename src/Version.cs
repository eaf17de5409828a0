/*
 * Compares dot-separated numeric version strings segment by segment. The constructor keeps the raw
 * text and splits it on dots. Each operator parses matching segments as integers and decides on
 * the first unequal pair, so "1.2" is below "1.10".
 */
using System;

public class Version
{
    protected string versionWithDot;
    protected String[] m_Codes;
    public Version(string version)
    {
        versionWithDot = version;
        m_Codes = version.Split('.');
    }
    public String VersionWithDot
    {
        get
        {
            return versionWithDot;
        }
    }
    /// <summary>
    /// When every shared segment is equal, the shorter version is smaller. For "1.2" &lt; "1.2.0"
    /// the loop ends with lengths 2 and 3, so the result is true.
    /// </summary>
    public static bool operator <(Version a, Version b)
    {
        int aLenth = a.m_Codes.Length, bLenth = b.m_Codes.Length;
        for (int i = 0; i < aLenth && i <bLenth;i++)
        {
            // Segments are parsed again on every comparison, so a non-numeric segment makes
            // int.Parse throw here.
            int aCode = int.Parse(a.m_Codes[i]), bCode = int.Parse(b.m_Codes[i]);
            if (aCode < bCode)
            {
                return true;
            }
            if (aCode > bCode)
            {
                return false;
            }
        }
        return aLenth <bLenth ;
    }
    public static bool operator >(Version a, Version b)
    {
        int aLenth = a.m_Codes.Length, bLenth = b.m_Codes.Length;
        for (int i = 0; i < aLenth && i < bLenth; i++)
        {
            int aCode = int.Parse(a.m_Codes[i]), bCode = int.Parse(b.m_Codes[i]);
            if (aCode > bCode)
            {
                return true;
            }
            if (aCode < bCode)
            {
                return false;
            }
        }

        return aLenth > bLenth;
    }
    /// <summary>
    /// These are defined through the strict operators. So "1.2" &lt;= "1.2.0" is true and "1.2"
    /// &gt;= "1.2.0" is false.
    /// </summary>
    public static bool operator <=(Version a, Version b)
    {
        return !(a > b);
    }
    public static bool operator >=(Version a, Version b)
    {
        return !(a < b);
    }
    /// <summary>
    /// Equality needs the same segment count, so "1.2" and "1.2.0" are unequal. Segments compare as
    /// integers, so "1.02" equals "1.2".
    /// </summary>
    public static bool operator ==(Version a, Version b)
    {
        int aLenth = a.m_Codes.Length, bLenth = b.m_Codes.Length;
        if (aLenth == bLenth)
        {
            for (int i = 0; i < aLenth; i++)
            {
                if (int.Parse(a.m_Codes[i]) != int.Parse(b.m_Codes[i]))
                {
                    return false;
                }
            }
            return true;
        }

        return false;
    }
    public static bool operator !=(Version a, Version b)
    {
        return !(a == b);
    }
}
