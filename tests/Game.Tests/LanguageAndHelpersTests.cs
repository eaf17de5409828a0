using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Xunit;

public class LanguageAndHelpersTests
{
    [Fact]
    public void LanguageManager_AnswersInThePickedLanguageAndKeepsThePick()
    {
        LanguageManager language = Singleton<LanguageManager>.Instance;
        int refreshed = 0;
        EventDispatcher.EventHandler onRefresh = obj => refreshed++;
        EventDispatcher.instance.AddEventListener(EventNameList.eEventRefreshLanguage, onRefresh);

        language.setLanguageType(SystemLanguage.Spanish);
        language.updateUILanguage();
        Assert.Equal(1, refreshed);
        Assert.Equal("Cancelar", language.getLanguageByTID("button_cancel"));
        Assert.Equal((int)SystemLanguage.Spanish, PlayerPrefs.GetInt("LANGUAGE"));

        language.setLanguageType(SystemLanguage.French);
        Assert.Equal(SystemLanguage.Spanish, language.getLanguageType());

        language.setLanguageType(SystemLanguage.ChineseSimplified);
        Assert.Equal("剩余3天", string.Format(language.getLanguageByTID("left_day"), 3));
        Assert.Equal("参加对战收集铃铛。\n用铃铛兑换英雄和奖励。", language.getLanguageByTIDWithLine("egg_activity_des"));
        Assert.Equal("no_such_tid", language.getLanguageByTID("no_such_tid"));
        Assert.Equal(string.Empty, language.getLanguageByTID(string.Empty));

        language.setLanguageType(SystemLanguage.English);
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventRefreshLanguage, onRefresh);
        EngineLoop.Reset();
    }

    [Fact]
    public void EventDispatcher_CallsEachListenerOnceUntilItStopsListening()
    {
        List<string> calls = new List<string>();
        EventDispatcher.EventHandler first = obj => calls.Add("first:" + obj);
        EventDispatcher.EventHandler second = null;
        second = obj =>
        {
            calls.Add("second:" + obj);
            EventDispatcher.instance.RemoveEventListener(EventNameList.eEventNameChanged, second);
        };
        EventDispatcher.instance.AddEventListener(EventNameList.eEventNameChanged, first);
        EventDispatcher.instance.AddEventListener(EventNameList.eEventNameChanged, first);
        EventDispatcher.instance.AddEventListener(EventNameList.eEventNameChanged, second);

        EventDispatcher.instance.InvokeEvent(EventNameList.eEventNameChanged, "a");
        EventDispatcher.instance.InvokeEvent(EventNameList.eEventNameChanged);
        EventDispatcher.instance.InvokeEvent(EventNameList.eEventUpdateIdUI, "other");
        EventDispatcher.instance.RemoveEventListener(EventNameList.eEventNameChanged, first);
        EventDispatcher.instance.InvokeEvent(EventNameList.eEventNameChanged, "gone");

        Assert.Equal(new[] { "first:a", "second:a", "first:" }, calls);
    }

    [Fact]
    public void JsonObject_GivesTheRequestBodyTheServerParses()
    {
        JsonObject business = new JsonObject();
        business.encode("pid", "gold_1000");
        JsonObject request = new JsonObject();
        request.encode("userId", 27946);
        request.encode("time", 1700000000123L);
        request.encode("nickName", "Ann \"A\" 安");
        request.encode("business", business.getJsonString());
        request.encode("userId", 7);
        request.encode("hardid", (string)null);

        string text = request.getJsonString();
        Assert.StartsWith("{\"userId\":7,\"time\":1700000000123,", text);
        JsonData parsed = JsonMapper.ToObject(text);
        Assert.Equal("Ann \"A\" 安", (string)parsed["nickName"]);
        Assert.Null(parsed["hardid"]);
        Assert.Equal("gold_1000", (string)JsonMapper.ToObject((string)parsed["business"])["pid"]);
        Assert.True(JsonCheck.IsJson(text));
    }

    [Fact]
    public void JsonCheck_TakesOnlyAWholeObjectOrArray()
    {
        Assert.True(JsonCheck.IsJson("[1,2]"));
        Assert.False(JsonCheck.IsJson(""));
        Assert.False(JsonCheck.IsJson(null));
        Assert.False(JsonCheck.IsJson("{\"version\":25"));
        Assert.False(JsonCheck.IsJson("config"));
    }

    [Fact]
    public void NetUtil_CleansNamesAndReplies()
    {
        Assert.Equal("Ann B", NetUtil.replaceSpecialString("A[n]n \"B\"\n😀"));
        Assert.Equal(string.Empty, NetUtil.replaceSpecialString(null));

        string reply = "{\"code\":0,\r\n\t\"data\":{\"state\":3}}";
        Assert.Equal(3, (int)JsonMapper.ToObject(NetUtil.replaceString(reply))["data"]["state"]);
    }

    [Fact]
    public void Utils_TellsTheTeamsOfA5v5RoomApart()
    {
        Assert.True(Utils.isRed(1) && Utils.isRed(5));
        Assert.True(Utils.isBlue(6) && Utils.isBlue(10));
        Assert.False(Utils.isRed(6) || Utils.isBlue(5));
        Assert.False(Utils.isRed(0) || Utils.isBlue(0) || Utils.isBlue(11));
    }
}
