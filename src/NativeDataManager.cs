using System;
using LitJson;
using UnityEngine;

/// <summary>
/// The player's values saved on the device, in PlayerPrefs. Each getter reads the saved value or,
/// when there is none, what a new player starts with.
/// </summary>
public class NativeDataManager : Singleton<NativeDataManager>
{
    static string Today { get { return DateTime.Now.ToString("yyyyMMdd"); } }

    // A value that holds for the current day only: any other day reads 0.
    static int getDayInt(string key) { return PlayerPrefs.GetString(key + "Day", "") == Today ? PlayerPrefs.GetInt(key, 0) : 0; }
    static void setDayInt(string key, int value) { PlayerPrefs.SetString(key + "Day", Today); PlayerPrefs.SetInt(key, value); }
    static bool getBool(string key, bool defaultValue) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0; }
    static void setBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }

    public void saveUserId(int userId) { PlayerPrefs.SetInt("userId", userId); }
    public string getNickName(string defaultValue) { return PlayerPrefs.GetString("NickName", defaultValue); }
    public void saveNickName(string name) { PlayerPrefs.SetString("NickName", name); }
    public string GetTempNickName() { return PlayerPrefs.GetString("TempNickName", ""); }
    public void SetTempNickName(string name) { PlayerPrefs.SetString("TempNickName", name); }
    public int getSkinId(int defaultValue) { return PlayerPrefs.GetInt("SkinId", defaultValue); }
    public void saveSkinId(int skinId) { PlayerPrefs.SetInt("SkinId", skinId); }
    public int getResSkinId(int defaultValue) { return PlayerPrefs.GetInt("ResSkinId", defaultValue); }
    public void saveResSkinId(int skinId) { PlayerPrefs.SetInt("ResSkinId", skinId); }
    public int getCoinNum(int defaultValue) { return PlayerPrefs.GetInt("CoinNum", defaultValue); }
    public void saveCoinNum(int coin) { PlayerPrefs.SetInt("CoinNum", coin); }
    public int getDiamondNum(int defaultValue) { return PlayerPrefs.GetInt("DiamondNum", defaultValue); }
    public void saveDiamondNum(int diamond) { PlayerPrefs.SetInt("DiamondNum", diamond); }

    /// <summary>
    /// The saved flag says a first game was played, so a new player is one without it.
    /// </summary>
    public bool getIsNewUser() { return !getBool("NewUser", false); }
    public void saveNewUser(bool played) { setBool("NewUser", played); }

    public int getArenaType(EArenaType defaultValue) { return PlayerPrefs.GetInt("ArenaType", (int)defaultValue); }
    public void saveArenaType(int arenaType) { PlayerPrefs.SetInt("ArenaType", arenaType); }
    public int getOnlineBestScore() { return PlayerPrefs.GetInt("OnlineBestScore", 0); }
    public void saveOnlineBestScore(int score) { PlayerPrefs.SetInt("OnlineBestScore", score); }
    public int getOfflineBestScore() { return PlayerPrefs.GetInt("OfflineBestScore", 0); }
    public void saveOfflineBestScore(int score) { PlayerPrefs.SetInt("OfflineBestScore", score); }
    public int getBestScore() { return PlayerPrefs.GetInt("BestScore", 0); }
    public void saveBestScore(int score) { PlayerPrefs.SetInt("BestScore", score); }
    public int getFinalScore() { return PlayerPrefs.GetInt("FinalScore", 0); }
    public void setFinalScore(int score) { PlayerPrefs.SetInt("FinalScore", score); }
    public int getOnLineMaxScoreDay() { return getDayInt("OnLineMaxScoreDay"); }
    public int getOffLineMaxScoreDay() { return getDayInt("OffLineMaxScoreDay"); }
    public string getCheckOutString() { return PlayerPrefs.GetString("CheckOut", ""); }
    public void saveSyncDataSucceed(int succeed) { PlayerPrefs.SetInt("SyncDataSucceed", succeed); }
    public bool getRegisterFlag() { return getBool("register_flag", false); }
    public void setRegisterFlag() { setBool("register_flag", true); }

    /// <summary>
    /// -1 until decided: 1 for a player who had played before the new money system, else 0.
    /// </summary>
    public int getOldUserAcceptAward() { return PlayerPrefs.GetInt("OldUserAcceptAward", -1); }
    public void setOldUserAcceptAward(int award) { PlayerPrefs.SetInt("OldUserAcceptAward", award); }
    public int getAcceptAward() { return PlayerPrefs.GetInt("AcceptAward", -1); }
    public int getOldUserGameNum() { return PlayerPrefs.GetInt("OldUserGameNum", 0); }
    public void setOldUserGameNum(int num) { PlayerPrefs.SetInt("OldUserGameNum", num); }
    public int getGoldMarqueeCount() { return PlayerPrefs.GetInt("GoldMarqueeCount", 0); }
    public void setGoldMarqueeCount(int count) { PlayerPrefs.SetInt("GoldMarqueeCount", count); }
    public int getNewMoneySystem() { return PlayerPrefs.GetInt("NewMoneySystem", -1); }
    public void setNewMoneySystem(int value) { PlayerPrefs.SetInt("NewMoneySystem", value); }

    public string getArenaData(string defaultValue) { return PlayerPrefs.GetString(ConstData.ARENADATA, defaultValue); }
    public void saveArenaData(string arenaData) { PlayerPrefs.SetString(ConstData.ARENADATA, arenaData); }
    public bool getSkinUnlock(string key, bool defaultValue) { return getBool(key, defaultValue); }
    public void saveSkinState(string key, bool unlock) { setBool(key, unlock); }

    /// <summary>
    /// True while the arena at this index is unlocked in the saved arena data and the player has
    /// not yet moved onto it in the lobby (setNewArenaUnlock).
    /// </summary>
    public bool getArenaUnlockRight(int arenaIndex)
    {
        if (getBool("NewArenaUnlock" + arenaIndex, false)) return false;
        string arenaData = getArenaData("");
        if (arenaData == "") return false;
        JsonData arenaList = JsonMapper.ToObject(arenaData)["arenaList"];
        return arenaIndex >= 0 && arenaIndex < arenaList.Count && (bool)arenaList[arenaIndex]["unlock"];
    }
    public void setNewArenaUnlock(int arenaIndex) { setBool("NewArenaUnlock" + arenaIndex, true); }

    /// <summary>
    /// 1 for a player who had not played before the 2016-11-15 arenas came, else 0; decided on the
    /// first read.
    /// </summary>
    public int getArena20161115()
    {
        if (!PlayerPrefs.HasKey("Arena20161115")) PlayerPrefs.SetInt("Arena20161115", getIsNewUser() ? 1 : 0);
        return PlayerPrefs.GetInt("Arena20161115");
    }
    public bool getArena20161115Report(EArenaType type) { return getBool("Arena20161115Report" + (int)type, false); }
    public void setArena20161115Report(EArenaType type) { setBool("Arena20161115Report" + (int)type, true); }

    /// <summary>
    /// The gift-box limits come with each sync; a box opened or doubled counts against the day's
    /// boxes.
    /// </summary>
    public int GetGiftBoxCountsDay() { return PlayerPrefs.GetInt("GiftBoxCountsDay", 0); }
    public void SetGiftBoxCountsDay(int count) { PlayerPrefs.SetInt("GiftBoxCountsDay", count); }
    public int GetGiftBoxCountsVideoDay() { return PlayerPrefs.GetInt("GiftBoxCountsVideoDay", 0); }
    public void SetGiftBoxCountsVideoDay(int count) { PlayerPrefs.SetInt("GiftBoxCountsVideoDay", count); }
    public void SetGiftBoxLevel(int level) { PlayerPrefs.SetInt("GiftBoxLevel", level); }
    public void SetGiftBoxClick() { SetGiftBoxCountsDay(Math.Max(0, GetGiftBoxCountsDay() - 1)); }

    /// <summary>
    /// Week cards: a card's value is 1 while today's reward waits; its remaining days are -1 until
    /// it is bought. The perpetual cards are bits of one value.
    /// </summary>
    public int getWeekCardPerpetual() { return PlayerPrefs.GetInt("WeekCardPerpetual", 0); }
    public void setWeekCardPerpetual(int value) { PlayerPrefs.SetInt("WeekCardPerpetual", value); }
    public int getWeekCardCommon() { return PlayerPrefs.GetInt("WeekCardCommon", 0); }
    public void setWeekCardCommon(int value) { PlayerPrefs.SetInt("WeekCardCommon", value); }
    public int getWeekCardCommonRemain() { return PlayerPrefs.GetInt("WeekCardCommonRemain", -1); }
    public void setWeekCardCommonRemain(int days) { PlayerPrefs.SetInt("WeekCardCommonRemain", days); }
    public int getWeekCardAdvance() { return PlayerPrefs.GetInt("WeekCardAdvance", 0); }
    public void setWeekCardAdvance(int value) { PlayerPrefs.SetInt("WeekCardAdvance", value); }
    public int getWeekCardAdvanceRemain() { return PlayerPrefs.GetInt("WeekCardAdvanceRemain", -1); }
    public void setWeekCardAdvanceRemain(int days) { PlayerPrefs.SetInt("WeekCardAdvanceRemain", days); }

    /// <summary>
    /// The activity score reached today.
    /// </summary>
    public int getDoubleEggCurDayActiveScore() { return getDayInt("DoubleEggCurDayActiveScore"); }
    public void saveDoubleEggCurDayActiveScore(int score) { setDayInt("DoubleEggCurDayActiveScore", score); }
    public int getWeekEndCurDayActiveScore() { return getDayInt("WeekEndCurDayActiveScore"); }
    public void saveWeekEndCurDayActiveScore(int score) { setDayInt("WeekEndCurDayActiveScore", score); }

    public void SetLanguage(SystemLanguage language) { PlayerPrefs.SetInt("LANGUAGE", (int)language); }
    public bool isShowNewSkinTab(int tab) { return !getBool("NewSkinTabOver" + tab, false); }
    public void showNewSkinTabOver(int tab) { setBool("NewSkinTabOver" + tab, true); }
    public void SetPurchaseNotEnough(bool notEnough) { setBool("PurchaseNotEnough", notEnough); }
    public void setTwoNewHeros145PanelShow() { setBool("TwoNewHeros145PanelShow", true); }
    public int getFirstReliveByAd() { return PlayerPrefs.GetInt("FirstReliveByAd", 0); }

    /// <summary>
    /// The player's A/B test group: 1, or 2 for the b tables.
    /// </summary>
    public int getABTest() { return PlayerPrefs.GetInt("ABTest", 1); }
    public void setABTestOneDayMaxLevel(int level) { if (level > getDayInt("ABTestOneDayMaxLevel")) setDayInt("ABTestOneDayMaxLevel", level); }
    public bool getTesting() { return getBool("Testing", false); }
    public void setTesting(bool testing) { setBool("Testing", testing); }
    public bool getOnline() { return getBool("Online", false); }
    public void setOnline(bool online) { setBool("Online", online); }

    public int getGameConfigVersion() { return PlayerPrefs.GetInt("key_game_config_version", 0); }
    public void saveGameConfigVersion(int version) { PlayerPrefs.SetInt("key_game_config_version", version); }
    public string getGameConfig() { return PlayerPrefs.GetString("key_game_config", ""); }
    public void saveGameConfig(string config) { PlayerPrefs.SetString("key_game_config", config); }
    public string GetNoticeJsonData() { return PlayerPrefs.GetString("NoticeJsonData", ""); }
    public void SetNoticeJsonData(string json) { PlayerPrefs.SetString("NoticeJsonData", json); }
    public void SetNoticeVersion(string version) { PlayerPrefs.SetString("NoticeVersion", version); }

    public void set5V5PairData(string pairData) { PlayerPrefs.SetString("5V5PairData", pairData); }

    /// <summary>
    /// The 5v5 match's start in seconds since 1970, local time; 0 when none is running.
    /// </summary>
    public long get5V5StartGameTime() { return long.Parse(PlayerPrefs.GetString("5V5StartGameTime", "0")); }
    public void set5V5StartGameTime(long time) { PlayerPrefs.SetString("5V5StartGameTime", time.ToString()); }
}
