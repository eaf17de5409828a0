/*
 * Lazily created singleton that keeps a dictionary of named GzProcessItem counters and answers
 * feature gates from them or from compile-time constants. The constructor registers the
 * update-tips counter, and canRunUpdateTips stays true until AddValueOfKey raises that counter
 * above zero.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;


public class GzProcessFlag
{


    public const bool FLAG_ONLY_ONE_UPDATE_TIPS = true;

    public const bool FLAG_RUN_Marquee = false;

    public const bool FLAG_RUN_REPORT = false;





    static GzProcessFlag instance;

    public static int RUN_UPDATE_TIPS_COUNT;


    public static bool IS_SHOW_SEVEN_LOGIN_ACTIVITY_DATA = false;

    Dictionary<string, GzProcessItem> flagMap = new Dictionary<string, GzProcessItem>();




    private GzProcessFlag() {
        init();
    }
    public static GzProcessFlag Instance {
        get {
            if (instance == null) {
                instance = new GzProcessFlag();
            }
            return instance;
        }
    }







    public static string KEY_ONLY_ONE_UPDATE_TIPS = "KEY_ONLY_ONE_UPDATE_TIPS";

    void init() {
        putGzProcessItem(GzProcessItem.GetIntItem(KEY_ONLY_ONE_UPDATE_TIPS));
    }

    void putGzProcessItem(GzProcessItem item) {
        // Dictionary.Add throws on a duplicate key, so each key can be registered only once.
        flagMap.Add(item.key, item);
    }


    public bool canRunUpdateTips() {
        return getGzProcessItemOfKey(KEY_ONLY_ONE_UPDATE_TIPS).isZero();
    }



    public GzProcessItem getGzProcessItemOfKey(string key) {
        GzProcessItem item;
        // An unknown key logs an error and returns a new T_NULL item that is not stored, so
        // AddValueOfKey on such a key leaves no lasting change.
        if (!flagMap.TryGetValue(key, out item) || item == null) {
            Debug.LogError("获取标记时出差 不存在" + key);
            return new GzProcessItem(GZP_Type.T_NULL, key);
        }
        return item;
    }



    public void AddValueOfKey(string key) {
        getGzProcessItemOfKey(key).addValue();
    }

    public bool canRunMarquee() {
        return GzProcessFlag.FLAG_RUN_Marquee;
    }

    public bool canRunReport() {
        return GzProcessFlag.FLAG_RUN_REPORT;
    }



}
