/*
 * Checks LanguageManager end to end. Picking Spanish fires the refresh event, translates ids and
 * saves the pick under the LANGUAGE preference. French is refused and leaves Spanish in place.
 * Unknown or empty ids come back unchanged. At the end the test restores English, removes its
 * listener and resets the engine loop, so the shared singletons carry none of this into other
 * tests.
 */
using UnityEngine;
using Xunit;

public class LanguageTests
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
}
