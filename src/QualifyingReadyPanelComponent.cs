using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ranked team's room before matching: the members' icons, start matching and leave.
/// </summary>
public class QualifyingReadyPanelComponent : MonoBehaviour
{
    [Tooltip("开始匹配按钮")]
    [SerializeField]
    private GameObject _startNode;

    [Tooltip("关闭按钮")]
    [SerializeField]
    private GameObject _closeNode;

    void Start()
    {
        UIEventListener.Get(_startNode).onClick = (go) => QualifyingNetManager.Instance.C2S_StartMatchTeam();
        UIEventListener.Get(_closeNode).onClick = (go) => QualifyingNetManager.Instance.C2S_CancelMatchTeam(QualifyingNetConfig.QualifyingOperatorType.EXIST);
    }

    void OnEnable()
    {
        QualifyingNetManager.Instance.StartMatchTeamHandle += S2C_StartMatchTeam;
        QualifyingNetManager.Instance.CancelMatchTeamHandle += S2C_CancelMatchTeam;
    }

    void OnDisable()
    {
        QualifyingNetManager.Instance.StartMatchTeamHandle -= S2C_StartMatchTeam;
        QualifyingNetManager.Instance.CancelMatchTeamHandle -= S2C_CancelMatchTeam;
    }

    /// <summary>
    /// Fills the player slots (QualifyingSelectPlayerIconlComponent children) in order: the local
    /// player with the skin in use, the others with their skin's icon, empty slots blank.
    /// </summary>
    public void RefreshPlayerIcon(List<QualifyingNetConfig.MembersData> members)
    {
        QualifyingSelectPlayerIconlComponent[] icons = GetComponentsInChildren<QualifyingSelectPlayerIconlComponent>(true);
        for (int i = 0; i < icons.Length; i++)
        {
            if (i >= members.Count)
            {
                icons[i].RefreshShow(Utils.GetHeroIconName(0), string.Empty, false);
            }
            else if (members[i].userId == UserDataManager.Instance.UserId)
            {
                icons[i].RefreshShow(Utils.GetHeroIconName(UserDataManager.Instance.GetSkinResID()), UserDataManager.Instance.NickName, true);
            }
            else
            {
                SkinItemConfig config = LoadSkill.getSkinItemConfigOfKey(members[i].skinId);
                if (config != null)
                {
                    icons[i].RefreshShow(Utils.GetHeroIconName(config.skinId), members[i].nickName, false);
                }
            }
        }
    }

    /// <summary>The team is queued: the match is then followed by polling the team's status.</summary>
    private void S2C_StartMatchTeam(QualifyingNetConfig.StartMatchTeamBase data)
    {
        Singleton<QualifyingPollingStatusProxy>.Instance.StartPolling();
    }

    private void S2C_CancelMatchTeam(QualifyingNetConfig.CancelMatchTeamBase data)
    {
        if (data.data.operatorType == (int)QualifyingNetConfig.QualifyingOperatorType.EXIST)
        {
            UIManager.PopUI();
        }
    }
}
