/*
 * Turns the parts of a battle message's data object into typed values by writing each present key
 * back to JSON and mapping it with JsonMapper. Every read first checks has(), so a missing key
 * leaves a field unset, gives an empty list, or gives 0.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Turns the "data" of a battle socket message into the classes the battle reads.
/// A key the message lacks gives an empty list.
/// </summary>
public static class NetClassData
{
    public static HerosList getHerosList(JsonData data)
    {
        HerosList list = new HerosList();
        if (has(data, "codeData")) list.codeData = JsonMapper.ToObject<SocketCodeData>(data["codeData"].ToJson());
        if (has(data, "room")) list.room = JsonMapper.ToObject<SocketRoomData>(data["room"].ToJson());
        foreach (SocketHeroData hero in getList<SocketHeroData>(data, "heros"))
        {
            // A later hero with the same entityId replaces the earlier one.
            list.heros[hero.entityId] = hero;
        }
        list.objs = getList<SocketObjData>(data, "objs");
        list.spikes = getList<Spike>(data, "spikes");
        list.circularSaws = getList<CircularSaw>(data, "circularSaws");
        list.toxicSmogs = getList<ToxicSmog>(data, "toxicSmogs");
        list.killBroadCasts = getList<KillBroadCast>(data, "killBroadCasts");
        return list;
    }

    public static List<ToxicSmogInfo> getToxicSmogInfos(JsonData data)
    {
        return getList<ToxicSmogInfo>(data, "toxicSmogInfos");
    }

    public static List<ScoreData> getRankList(JsonData data, string key)
    {
        return getList<ScoreData>(data, key);
    }

    public static long getLong(JsonData data, string key)
    {
        if (!has(data, key)) return 0;
        JsonData value = data[key];
        // Only whole-number values count, so a string or fractional number such as 1.5 gives 0.
        return value.IsLong ? (long)value : value.IsInt ? (int)value : 0;
    }

    static List<T> getList<T>(JsonData data, string key)
    {
        // A key holding a non-array, such as an object, also gives an empty list.
        return has(data, key) && data[key].IsArray ? JsonMapper.ToObject<List<T>>(data[key].ToJson()) : new List<T>();
    }

    static bool has(JsonData data, string key)
    {
        // Only a JSON object passes, and a key holding JSON null counts as absent.
        return data != null && data.IsObject && ((IDictionary)data).Contains(key) && data[key] != null;
    }
}
