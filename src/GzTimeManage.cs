/*
 * Measures elapsed wall-clock time under string keys. A lazily created shared GzTimeManage keeps
 * one GzTimeItem per key: addStartTime stamps its start, setEndTime stamps its end, and
 * getDiffTimeStr formats the gap. Int keys are turned into their decimal string, so 5 and "5"
 * share a record. Start must run before end; ending or reading an unknown key logs an error
 * instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// GZ time item.
/// </summary>
public class GzTimeItem
{

    public string key;

    /// <summary>
    /// Both times hold DateTime.Now.Ticks, 100-nanosecond units of local time.
    /// </summary>
    public long startTime;

    public long endTime;
    public GzTimeItem()
    {

    }

    public GzTimeItem( string _key )
    {
        key = _key;
    }

    public long getDiffTime()
    {
        return endTime - startTime;
    }


    public string getDiffTimeStr()
    {
        // Treats the tick gap as a DateTime counted from midnight of day one, so 90 seconds
        // (900,000,000 ticks) prints as the long time form of 00:01:30 and whole days are dropped.
        // A negative gap, as when reading before setEndTime has run, makes the DateTime
        // constructor throw.
        return new System.DateTime( this.getDiffTime() ).ToLongTimeString();
    }
}


public class GzTimeManage
{
    private Dictionary<string, GzTimeItem> timeManager = new Dictionary<string, GzTimeItem>();

    private static GzTimeManage instance = null;

    public static GzTimeManage Instance
    {
        get
        {
            // Created on first access, with no locking.
            if ( instance == null )
            {
                instance = new GzTimeManage();
            }
            return instance;
        }
    }

    public void addStartTime(int key)
    {
        this.addStartTime(key.ToString());
    }

    /// <summary>
    /// Adds the start time.
    /// </summary>
    /// <param name="key">Key.</param>
    public void addStartTime(string key)
    {
        bool has = timeManager.ContainsKey(key);

        GzTimeItem gzTimeItem;

        if (!has)
        {
            gzTimeItem = new GzTimeItem(key);
            timeManager.Add(key, gzTimeItem);
        }
        else
        {
            gzTimeItem = timeManager[key];
        }

        // Restarting a key overwrites only startTime and leaves the old endTime in place until
        // setEndTime runs again.
        gzTimeItem.startTime = System.DateTime.Now.Ticks;
    }

    public void setEndTIme(int key)
    {
        setEndTime(key.ToString());
    }

    /// <summary>
    /// Sets the end time.
    /// </summary>
    /// <param name="key">Key.</param>
    public void setEndTime(string key)
    {
        GzTimeItem gzTimeItem = null;
        bool has = timeManager.ContainsKey(key);

        if (!has)
        {
            Debug.LogError("设置" + key + "结束时间时 出错 key 不存在");
        }
        else
        {
            gzTimeItem = timeManager[key];
            gzTimeItem.endTime = System.DateTime.Now.Ticks;
        }

    }


    /// <summary>
    /// Gets the diff time string.
    /// </summary>
    /// <returns>The diff time string.</returns>
    /// <param name="key">Key.</param>
    public string getDiffTimeStr(string key)
    {
        GzTimeItem gzTimeItem;

        bool has = timeManager.ContainsKey(key);

        if (!has)
        {
            Debug.LogError("获取" + key + "时间差值时 出错 key 不存在");
            return "错误 的时间";
        }
        else
        {
            gzTimeItem = timeManager[key];
        }
        return gzTimeItem.getDiffTimeStr();
    }

    /// <summary>
    /// Logs the diff time string. 时间差值
    /// </summary>
    /// <param name="msg">Message.</param>
    /// <param name="key">Key.</param>
    /// <param name="setEndTimeFlag">If set to <c>true</c> set end time flag. 是否设置结束时间</param>
    public void LogDiffTimeStr(string msg, string key, bool setEndTimeFlag = true)
    {


        bool has = timeManager.ContainsKey(key);
        GzTimeItem gzTimeItem;
        if (!has)
        {
            return;
        }
        else
        {
            gzTimeItem = timeManager[key];
            if (setEndTimeFlag)
            {
                this.setEndTime(key);
            }
        }
    }


}
