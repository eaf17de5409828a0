/*
 * Keeps the player's mailbox in PlayerPrefs as one JSON list of EmailItem, with request times and
 * flags stored under separate keys. GetLocalEmail is the single read path: it deserializes the
 * list, drops expired mail and writes the result back, so every method that calls it also purges
 * storage. GetNewEmailData merges a server reply into that list, then sorts and saves it. Mail
 * times are Unix epoch milliseconds compared against UTC.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;

public class LocalEmailManager : Singleton<LocalEmailManager>
{
    public const string EMAIL_SAVE_DATA_KEY = "EMAIL_SAVE_DATA_KEY";
    public const string EMAIL_SAVE_TIME_KEY = "EMAIL_SAVE_TIME_KEY";
    public const string NEW_EMAIL_UPDATE_TIME = "NEW_EMAIL_UPDATE_TIME"; //请求最新邮件时间
    public const string HAVE_NEW_EMAIL = "HAVE_NEW_EMAIL";               //请求过结果
    public const int MINUTE_TIME = 15;                                  //间隔时间
    public const string LAST_REQYEST_EMAIL_STATUS = "LAST_REQYEST_EMAIL_STATUS";

    /// <summary>
    /// Holds -1 until GetCurChanneliD finds a matching config row. A failed lookup is not cached,
    /// so the next call searches again.
    /// </summary>
    private int curChannelId = -1;    //邮箱服务器对应的渠道Id

    public long RequestDeltaTime
    {
        get
        {
            // Fifteen minutes in milliseconds: 15 × 60 × 1000 = 900000.
            return 15 * 60 * 1000;
        }
    }

    public string LastRequestStatusTime
    {
        get { return PlayerPrefs.GetString(LAST_REQYEST_EMAIL_STATUS); }
        set { PlayerPrefs.SetString(LAST_REQYEST_EMAIL_STATUS, value); }
    }

    public string NewEmailUpdateTime  //更新最新邮件时间存储在本地
    {
        get
        {
            return PlayerPrefs.GetString(NEW_EMAIL_UPDATE_TIME);
        }
        set
        {
            PlayerPrefs.SetString(NEW_EMAIL_UPDATE_TIME, value);
        }
    }

    public bool HaveNewEmail    //最近的邮件是不是新的
    {
        get
        {
            // An unset key reads as an empty string and counts as false. Otherwise bool.Parse
            // reads the "True" or "False" text that the setter wrote.
            if (PlayerPrefs.GetString(HAVE_NEW_EMAIL) == string.Empty) {
                return false;
            } else {
                return bool.Parse(PlayerPrefs.GetString(HAVE_NEW_EMAIL));
            }
        }
        set
        {
            PlayerPrefs.SetString(HAVE_NEW_EMAIL, value.ToString());
        }
    }

    public string UpdateTime   //获取需要的邮箱时间字符串
    {
        get
        {
            string str = PlayerPrefs.GetString(EMAIL_SAVE_TIME_KEY);
            // An unset key yields "0".
            return str == string.Empty ? "0" : str;
        }
        set
        {
            PlayerPrefs.SetString(EMAIL_SAVE_TIME_KEY, value);
        }
    }

    public List<EmailItem> GetLocalEmail()  //获取本地所有邮件
    {
        List<EmailItem> emails = new List<EmailItem>();
        string emailDatas = PlayerPrefs.GetString(EMAIL_SAVE_DATA_KEY);
        if (emailDatas != string.Empty) {
            emails = JsonMapper.ToObject<List<EmailItem>>(emailDatas);
        }

        // After RemoveAt the index steps back, so the element that slid into slot i is checked
        // too.
        for (int i = 0; i < emails.Count; i++) {
            if (isOutOfDate(emails[i])) {
                emails.RemoveAt(i);
                i--;
            }
        }

        // Writes the pruned list back on every call, so expired mail leaves storage whenever
        // anything reads it.
        SaveEmail(emails);

        return emails;
    }

    /// <summary>
    /// 邮件是否过期
    /// </summary>
    /// <param name="emailItem"></param>
    /// <returns></returns>
    public bool isOutOfDate(EmailItem emailItem)
    {
        // A mail whose destroy moment is at or before the current UTC time counts as expired. A
        // destroyTime of 0 is the epoch itself and is always expired.
        long destoryTime = emailItem.destroyTime;
        DateTime desDateTime = MillisecondsToDateTime(destoryTime);
        DateTime curTime = DateTime.UtcNow;

        int compareNum = DateTime.Compare(desDateTime, curTime);
        return compareNum <= 0;
    }

    public void SaveEmail(List<EmailItem> emails)  //存储所有的邮件记录
    {
        if (emails.Count > 0) {
            string emailDataJson = JsonMapper.ToJson(emails);
            PlayerPrefs.SetString(EMAIL_SAVE_DATA_KEY, emailDataJson);
        } else {
            PlayerPrefs.SetString(EMAIL_SAVE_DATA_KEY, string.Empty);
        }
    }

    public string GetLeftEmailTime(EmailItem email)  //邮件在界面的倒计时
    {
        TimeSpan deltaTime = MillisecondsToDateTime(email.destroyTime) - DateTime.UtcNow;
        // Both parts truncate toward zero and clamp negatives to 0. With 1 day 5 hours left it
        // shows 1 through "left_day"; with 20.9 hours it shows 20 through "left_hour"; an expired
        // mail shows 0 hours.
        int leftDay = (int)deltaTime.TotalDays > 0 ? (int)deltaTime.TotalDays : 0;
        int leftHour = (int)deltaTime.TotalHours > 0 ? (int)deltaTime.TotalHours : 0;
        if (leftDay > 0) {
            return string.Format(Singleton<LanguageManager>.Instance.getLanguageByTID("left_day"), leftDay);
        } else {
            return string.Format(Singleton<LanguageManager>.Instance.getLanguageByTID("left_hour"), leftHour);
        }
    }

    /// <summary>
    /// 获取本地的最大idx方便向服务器请求
    /// </summary>
    /// <returns></returns>
    public int FindMaxId()
    {
        int idx = 0;
        List<EmailItem> needAdd = GetLocalEmail();
        foreach (EmailItem email in needAdd) {
            idx = idx > email.id ? idx : email.id;
        }

        return idx;
    }

    /// <summary>
    /// 本地邮件更新需要重新请求的邮件Id
    /// </summary>
    /// <returns></returns>
    public string GetNeedEmailId()
    {
        string mailIDs = string.Empty;

        int currentLanguage = (int)Singleton<LanguageManager>.Instance.getLanguageType();

        List<EmailItem> localEmail = new List<EmailItem>();
        localEmail = GetLocalEmail();

        // Only mail stored in a language other than the current one is considered, and
        // isNeedRequestAgain decides whether to ask the server for it.
        for (int index = 0; index < localEmail.Count; index++) {
            if (localEmail[index].language != currentLanguage) {
                if (isNeedRequestAgain(localEmail[index], currentLanguage)) {
                    mailIDs = mailIDs + localEmail[index].id + ",";
                }
            }
        }

        // Ids 3 and 7 build "3,7," and the trailing comma is cut to give "3,7". No match returns
        // an empty string.
        if (!mailIDs.Equals(string.Empty)) {
            mailIDs = mailIDs.Remove(mailIDs.Length - 1, 1);
        }

        return mailIDs;
    }

    /// <summary>
    /// 邮件支持两种以上语言
    /// </summary>
    /// <param name="email"></param>
    /// <param name="curLanguage"></param>
    /// <returns></returns>
    public bool isNeedRequestAgain(EmailItem email, int curLanguage)
    {
        // True when the support list contains curLanguage. Also true when the mail has a language
        // other than LanguageNone and its support list holds two or more comma-separated entries.
        return IsSupportLanguage(email, curLanguage) || (email.language != (int)LanguageType.LanguageNone && !isSupportSingleLan(email));
    }

    /// <summary>
    /// 是否支持某语言
    /// </summary>
    /// <param name="email"></param>
    /// <param name="languageId"></param>
    /// <returns></returns>
    public bool IsSupportLanguage(EmailItem email, int languageId)
    {
        string supportLanguae = email.supportLanguae;
        if (supportLanguae == string.Empty) {
            return false;
        }

        // Each entry must be an integer or int.Parse throws. For "1,3", a languageId of 3 returns
        // true.
        string[] ids = supportLanguae.Split(new char[] { ',' });

        foreach (string id in ids) {
            if (int.Parse(id) == languageId) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 默认返回true
    /// </summary>
    /// <param name="email"></param>
    /// <returns></returns>
    public bool isSupportSingleLan(EmailItem email) { //不存在支持语言或者不是两种及两种以上语言混合
        string supportLanguage = email.supportLanguae;
        if (supportLanguage == string.Empty) {
            return true;
        }

        // False only for a non-empty list that contains a comma, meaning two or more languages.
        return !supportLanguage.Contains(",");
    }

    public DateTime MillisecondsToDateTime(long milliseconds)
    {
        // The result has DateTimeKind.Unspecified and callers treat it as UTC. For example,
        // 86400000 ms gives the epoch plus one day.
        DateTime startTime = new DateTime(1970, 1, 1);
        TimeSpan toNow = TimeSpan.FromMilliseconds(milliseconds);
        return startTime + toNow;
    }

    public long DateTimeToMilliseconds(DateTime d)
    {
        DateTime startTime = new DateTime(1970, 1, 1);
        return (long)(d - startTime).TotalMilliseconds;
    }

    /// <summary>
    /// 改变时间字符串
    /// </summary>
    /// <param name="dateTime"></param>
    /// <returns></returns>
    public string ChangeDateTime(DateTime dateTime)
    {
        string dateTimeStr = string.Empty;
        dateTimeStr += dateTime.Year + "." + dateTime.Month + "." + dateTime.Day;
        return dateTimeStr;
    }

    public string GetReceiveTime(EmailItem email) //邮件在详情界面的发送时间
    {
        // ToLocalTime treats the Unspecified value as UTC and shifts it into the device time zone
        // before the Year.Month.Day formatting.
        DateTime time = MillisecondsToDateTime(email.receiveTime).ToLocalTime();
        return ChangeDateTime(time);
    }

    /// <summary>
    /// 刷新最新邮件列表，包括请求的过期更新，新邮件
    /// </summary>
    /// <param name="needEmail"></param>
    /// <param name="newEmail"></param>
    /// <param name="mailIDs">全部最新邮箱Id</param>
    public void GetNewEmailData(List<EmailData> needEmail, List<EmailData> newEmail, string mailIDs)   //请求有变动邮件和检查新邮件时调用
    {
        // An empty id list clears both stored keys. Splitting it then yields a single empty entry
        // that matches no id, so the loop below also empties the local list.
        if (mailIDs == string.Empty) {
            PlayerPrefs.DeleteKey(EMAIL_SAVE_DATA_KEY);
            PlayerPrefs.DeleteKey(EMAIL_SAVE_TIME_KEY);
        }

        List<EmailItem> perPlayerEmail = GetLocalEmail();
        string[] emailIDs = mailIDs.Split(new char[] { ',' });
        // Keeps only local mail whose id appears in mailIDs, stepping the index back after each
        // RemoveAt. Ids are compared as strings, so they must match int.ToString output exactly.
        for (int index = 0; index < perPlayerEmail.Count; index++) {
            bool needRemove = false;
            foreach (string email in emailIDs) {
                if (email == perPlayerEmail[index].id.ToString()) {
                    needRemove = true;
                    break;
                }
            }

            if (!needRemove) {
                perPlayerEmail.RemoveAt(index);
                index--;
            }
        }

        if (needEmail != null) {
            // Mail resent in another language gets its title, content and language replaced in
            // place. Ids not held locally are ignored.
            for (int index = 0; index < needEmail.Count; index++) {
                EmailData email = needEmail[index];
                EmailItem item = perPlayerEmail.Find(e => e.id == email.mailID);
                if (item != null && item.id == email.mailID) {
                    item.title = email.title;
                    item.content = email.content;
                    item.language = email.langID;
                }
            }
        }

        if (newEmail != null) {
            // New mail is appended without checking for an id already in the list. Its receive
            // time is the current UTC time. hasReceive and hasRead both start true only when the
            // server status is GETED.
            for (int index = 0; index < newEmail.Count; index++) {
                EmailItem item = new EmailItem();
                EmailData email = newEmail[index];

                item.id = email.mailID;
                item.title = email.title;
                item.content = email.content;
                item.reward = email.rewardStr;
                item.hasReward = email.rewardStr != string.Empty;
                item.hasReceive = email.status == (int)EMSTATUS.GETED;
                item.hasRead = email.status == (int)EMSTATUS.GETED;
                item.receiveTime = DateTimeToMilliseconds(DateTime.UtcNow);
                item.destroyTime = email.destoryTime;
                item.lastGetRewardVersion = email.version;
                item.language = email.langID;
                item.supportLanguae = email.langIDs;

                perPlayerEmail.Add(item);
                FentaRel.TKEventOfValue("TKE_RECEIVE_EMAIL", email.mailID.ToString());
            }
        }

        // Sorts newest receiveTime first, with ties broken by larger id first. For example, x at
        // 1000 and y at 2000 give +1, placing y ahead of x.
        perPlayerEmail.Sort((x, y) =>
        {
            long deltaTime = y.receiveTime - x.receiveTime;
            int compareValue = deltaTime == 0 ? y.id - x.id : Math.Sign(deltaTime);
            return compareValue;
        });

        SaveEmail(perPlayerEmail);
    }

    public void DeleteExtraEmail(List<EmailItem> emails)  //邮件个数大于30的删除
    {
        // Trims only the list passed in and does not save it.
        if (emails.Count <= 30) {
            return;
        }

        // Sorts by GetSortIndex ascending, then newest first. The 30 kept are unread rewarded
        // mail, then read rewarded, then unread without reward, then read without reward;
        // RemoveRange drops the rest.
        emails.Sort((x, y) =>
        {
            int indexX = GetSortIndex(x);
            int indexY = GetSortIndex(y);
            int deltaA = indexX - indexY;
            int finalCompare = deltaA == 0 ? Math.Sign(y.receiveTime - x.receiveTime) : deltaA;
            return finalCompare;
        });

        emails.RemoveRange(30, emails.Count - 30);
    }

    public int GetSortIndex(EmailItem email)
    {
        int sortIdx = 0;

        if (email.hasRead && !email.hasReward) {
            sortIdx = 4;
        } else if (!email.hasRead && !email.hasReward) {
            sortIdx = 3;
        } else if (email.hasRead && email.hasReward) {
            sortIdx = 2;
        } else if (!email.hasRead && email.hasReward) {
            sortIdx = 1;
        }

        return sortIdx;
    }

    public int GetEmailNoRead()
    {
        int hasReadNum = 0;

        List<EmailItem> emails = GetLocalEmail();
        foreach (EmailItem email in emails) {
            if (!email.hasRead) {
                hasReadNum++;
            }
        }

        return hasReadNum;
    }

    /// <summary>
    /// 获取当前渠道，查找邮件服务器对应的渠道Id
    /// </summary>
    /// <returns></returns>
    public int GetCurChanneliD()
    {
        if (curChannelId != -1) {
            return curChannelId;
        }

        // Names are lowercased for case-insensitive matching. On the Unity build the main channel
        // becomes TapTap.
        string curMainChannel = Singleton<GzChannel>.Instance.getMainChannel().ToString().ToLower();
        string curSubChannel = Singleton<GzChannel>.Instance.getSubChannel().ToString().ToLower();

        if (Singleton<GzChannel>.Instance.isUnity()) {
            curMainChannel = ChannelType.TapTap.ToString().ToLower();
        }

        // Reads tab-separated rows of id, main channel and sub channel. Row 0 is skipped as a
        // header, and the loop stops before the last split element, which is empty when the file
        // ends with a newline. Trim on the last column removes a '\r' left by splitting on '\n'
        // only.
        TextAsset textAssetChannel = Resources.Load("CSV/email_channelid_config") as TextAsset;
        string text = textAssetChannel.text;
        string[] strs = text.Split(new char[] { '\n' });
        for (int i = 1; i < strs.Length - 1; i++) {
            if (strs[i] == string.Empty) {
                continue;
            }
            string[] tab_strs = strs[i].Split(new char[] { '\t' });
            int id = int.Parse(tab_strs[0]);
            string mainChannel = tab_strs[1];
            string subChannel = tab_strs[2].Trim();
            // Any main channel other than "cn" matches on its first row; "cn" also needs the sub
            // channel to match. A match is cached in curChannelId, and no match returns -1.
            if (curMainChannel == mainChannel.ToLower()) {
                if (curMainChannel != "cn") {
                    curChannelId = id;
                    return id;
                } else if (curSubChannel == subChannel.ToLower()) {
                    curChannelId = id;
                    return id;
                }
            }
        }

        return -1;
    }
}
