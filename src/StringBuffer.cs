using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class StringBuffer
{
    private int lv = 0;

    private string key;

    public static readonly string SPACE = "   ";

    public static readonly string ChangeLine = "--->";
    
    private System.Text.StringBuilder stringbuild = new System.Text.StringBuilder();

    private long serverTime;

    private long runTime = 0;

    private bool addChangeLine = true;

    public string space = null;


    private StringBuffer(string str, int value)
    {
        space = null;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="StringBuffer"/> class.
    /// </summary>
    public StringBuffer()
    {
        space = null;

        if (isCreateEmptySB())
        {
            return;
        }
    }

    public StringBuffer(string _space)
    {
        space = _space;
    }

    /// <summary>
    /// Gets the string buffer of protocol. 
    /// </summary>
    /// <returns>The string buffer of protocol.</returns>
    public static StringBuffer getStringBufferOfProtocol()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfProtocol", 0);
    }

    public static StringBuffer getStringBufferOfGetMessage()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfGetMessage", 0);
    }

    public static StringBuffer getStringBufferOfNetClient()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfNetClient", 0);
    }

    public static StringBuffer getStringBufferOfUI()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfUI", 0);
    }

    public static StringBuffer getStringBufferOfAudio()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfAudio", 0);
    }

    public static StringBuffer getStringBufferOfChannel()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfChannel", 0);
    }

    public static StringBuffer getStringBufferOfBattle()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfBattle", 0);
    }

    public static StringBuffer getStringBufferOfTask()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfTask", 0);
    }

    public static StringBuffer getStringBufferOfDictate()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfDictate", 0);
    }

    public static StringBuffer getStringBufferOfDictate(int param)
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfDictate", param);
    }

    public static StringBuffer getStringBufferOfProperty()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfProperty", 0);
    }

    public static StringBuffer getStringBufferOfReturnData()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfReturnData", 0);
    }

    public static StringBuffer getStringBufferOfQuickTask()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfQuickTask", 0);
    }

    public static StringBuffer getStringBufferOfFitout()
    {

        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfFitout", 0);
    }

    public static StringBuffer getStringBufferOfSend()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfSend", 0);
    }

    public static StringBuffer getStringBufferOfInitiaviveDictate()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfInitiaviveDictate", 0);
    }

    public static StringBuffer getStringBufferOfCreateRole()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfCreateRole", 0);
    }

    public static StringBuffer getStringBufferOfDotShow()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfDotShow", 0);
    }

    public static StringBuffer getStringBufferOfChangeStyle()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfChangeStyle", 0);
    }

    public static StringBuffer getStringBufferOfViewRoleSta()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfViewRoleSta", 0);
    }

    public static StringBuffer getStringBufferOfMove()
    {
        if (isCreateEmptySB())
        {
            return new StringBuffer();
        }
        return new StringBuffer("getStringBufferOfMove", 0);
    }

    public void setIsLog(string _key)
    {
        this.Key = _key;
        this.addChangeLine = false;
    }


    public void setSpace(string _space)
    {
        space = _space;
    }

    public string getSpace()
    {
        return space;
    }

    public void append()
    {
        append(string.Empty);
    }

    public void append(StringBuffer sb)
    {
        stringbuild.Append(sb.getMessage());
    }

    public StringBuffer append(string value)
    {
        if (space != null)
        {
            stringbuild.Append(space).Append(value);
        }
        else
        {
            stringbuild.Append(value);
        }

        if (this.addChangeLine)
        {
            this.stringbuild.Append(ChangeLine);
        }

        return this;
    }

    public void appendNotChange(string value)
    {
        stringbuild.Append(value);
    }

    public void append(long value)
    {
        append(value + string.Empty);
    }

    public void append(float value)
    {
        append(value + string.Empty);
    }

    public void append(int value)
    {
        append(value + string.Empty);
    }

    public void append(bool value)
    {
        append(value + string.Empty);
    }

    public string getMessage()
    {
        return stringbuild.ToString( );
    }

    public override string ToString()
    {
        return getMessage();
    }

    public string getKey()
    {
        return key;
    }

    public string Key
    {
        get { return key; }
        set { key = value; }
    }



    public bool AddChangeLine
    {
        get { return addChangeLine; }
        set { addChangeLine = value; }
    }


    public bool isEmpty()
    {
        return stringbuild.Length == 0;
    }

    public void setLv(int _lv)
    {
        lv = _lv;
    }

    public void setLofty()
    {
        lv = 10;
    }

    public int getLv()
    {
        return lv;
    }

    public bool isDefaultLv()
    {
        return lv <= 0;
    }


    public long getServerTime()
    {
        return serverTime;
    }

    public void setServerTime(long value)
    {
        serverTime = value;
    }

    public long getRunTime()
    {
        return runTime;
    }

    public void setRunTime(long value)
    {
        runTime = value;
    }

    public string getTimeOfStr()
    {
        return string.Empty;

    }

    public void clear()
    {
        stringbuild.Remove(0, stringbuild.Length);
    }

    public int len()
    {
        return stringbuild.Length;
    }

    public string getMessageOfNotChange()
    {
        return getMessage().Replace(ChangeLine, string.Empty);
    }

    public static List<string> getStringLst(string str)
    {
        List<string> strLst = new List<string>();
        int tempI = 0;
        int count = 40;
        while (true)
        {
            if (str.Length > tempI + count)
            {
                strLst.Add(str.Substring(tempI, count));
                tempI += count;
            }
            else
            {
                strLst.Add(str.Substring(tempI, str.Length - tempI));
                break;
            }
        }
        return strLst;
    }

    public static bool isCreateEmptySB()
    {
#if RELEASE
        return true;
#else
        return false;
#endif
    }

    /// <summary>
    /// Gets the message of replace line.
    /// </summary>
    /// <returns>The message of replace line.</returns>
    public string getMessageOfReplaceLine()
    {
        return this.getMessage().Replace(ChangeLine, "\r\n");
    }

    /// <summary>
    /// Adds the color. 加上一个颜色
    /// </summary>
    /// <param name="color">Color 例如是 Cyan  00FFFF.</param>
    public void addColor(string color)
    {
        this.appendNotChange("-><color=#" + color + ">");
    }

    public void appendOfColor(string content, string color)
    {
        this.append("-><color=#" + color + ">" + content + "</color>");
    }

    public void closeColor()
    {
        this.appendNotChange("</color>");
    }
}
