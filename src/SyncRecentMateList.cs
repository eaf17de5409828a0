/*
 * Reply shapes for recent teammates and invitation notices, where the server sends each list as a
 * JSON-encoded string inside data. Assigning the string property decodes it with JsonMapper into
 * model objects and appends them to a public list, so that list is filled as a side effect of the
 * setter and is read instead of the string. The model classes only hold the decoded fields.
 */
using LitJson;
using System.Collections.Generic;

/*协议介绍
 * Response. 成功 
 * {   
 *      data:{
 *              r_teams:[{uid:xxx; icon:xxx; uname:xxx; state:0 or 1}, {}, ...] //1 仅包括正在邀请的，0 立即邀请的暂不考虑？？？  
 *           }
 *      ... 通用信息    //uid的也会通过通用数据带过去
 * }  
 * 
 * 
 * Request. 成功
 * { 
 *    teamId: ""
 *    请求其实可以加载 通用信息 中带过去 ， 包括teamId
 *     通用信息
 * } 
 *  */


//接口sync
public class SyncRecentMateList : ServerDataBaseContent
{
    public RecentMateListData data;
}

public class RecentMateListData
{
    private string m_r_teams = string.Empty;
    public  List<RecentMateModel> m_mapMembers = new List<RecentMateModel>();
    /// <summary>
    /// Write-only: the raw text is kept in m_r_teams but never exposed. Each assignment appends, so
    /// setting the same text twice duplicates every member, while null or empty text adds nothing.
    /// </summary>
    public string r_teams
    {
        set
        {
            m_r_teams = value;
            if (!string.IsNullOrEmpty(m_r_teams))
            {
                RecentMateModel[] recentMateArr = JsonMapper.ToObject<RecentMateModel[]>(m_r_teams);
                if (recentMateArr != null)
                {
                    foreach (RecentMateModel member in recentMateArr)
                    {
                        m_mapMembers.Add(member);
                    }
                }
            }
        }
    }
}
public class InvitationNotice : ServerDataBaseContent
{
    public InvitationNoticeList data;
}

public class InvitationNoticeList
{
    private string m_msessage = string.Empty;
    public  List<InvitationNoticeModel> m_mapMsessage = new List<InvitationNoticeModel>();
    public string msessage
    {
        set
        {
            // Same pattern as r_teams: each non-empty assignment appends the decoded notices to
            // m_mapMsessage without clearing it first.
            m_msessage = value;
            if (!string.IsNullOrEmpty(m_msessage))
            {
               InvitationNoticeModel[] recentMateArr = JsonMapper.ToObject<InvitationNoticeModel[]>(m_msessage);
                foreach (InvitationNoticeModel member in recentMateArr)
                {
                    m_mapMsessage.Add(member);
                }
            }
        }
    }
}

/// <summary>
/// Uses auto-properties instead of fields; fromUser is an int while toUser is a string, so the two
/// sides need different comparisons.
/// </summary>
public class InvitationNoticeModel
{
    public string toUser
    {
        set;
        get;
    }
    public int fromUser
    {
        set;
        get;

    }
    public string fromUserName
    {
        set;
        get;

    }
    public string fromTeamId
    {
        set;
        get;
    }
}



public class RecentMateModel
{
    /// <summary>
    /// uid and state start at -1 and keep that value when a decoded entry lacks those keys.
    /// </summary>
    public int uid = -1;
    public string uname= string.Empty;
    public int state = -1;
    public int icon;
}
