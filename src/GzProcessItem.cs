/*
 * Named integer counter with a type tag, starting at 0, that GzProcessFlag uses as a flag.
 */
using UnityEngine;
using System.Xml.Serialization;


public class GzProcessItem
{


    private GZP_Type valueType;
    int theValue;

    public string key;


    public GzProcessItem(GZP_Type _valueType, string _key) {
        valueType = _valueType;
        key = _key;
    }

    public int TheValue {
        get { return theValue; }
        set { theValue = value; }
    }







    public static GzProcessItem GetIntItem(string _key) {
        GzProcessItem item = new GzProcessItem(GZP_Type.T_INT, _key);
        return item;
    }

    public static GzProcessItem GetBooltem(string _key) {
        GzProcessItem item = new GzProcessItem(GZP_Type.T_BOOL, _key);
        return item;
    }



    /// <summary>
    /// True only from 2 upward: a value of 1 gives false.
    /// </summary>
    public bool isBigOne() {
        return theValue > 1;
    }

    /// <summary>
    /// Starts true because theValue defaults to 0, and turns false after the first addValue until
    /// clear is called.
    /// </summary>
    public bool isZero() {
        return theValue == 0;
    }


    public void addValue() {
        theValue++;
    }

    public void clear() {
        theValue = 0;
    }

}
