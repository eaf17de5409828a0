/*
 * Drives the qualifying hero selection and matchmaking screen. Start indexes all skin configs by
 * id, builds one hero cell per unlocked skin through QualifyingSelectProxy, subscribes to the
 * cancel-match reply and schedules the close button. Clicking a cell moves the selection highlight
 * and stores the chosen skin in UserDataManager. Teammates' choices arrive through
 * RefreshPlayerIcon, and the countdown is shown either by RefreshCountDown with supplied values or
 * by the local CountDown coroutine. Closing, by button or Escape, asks for confirmation and sends
 * a cancel request, and the screen pops itself when the server replies with an EXIST cancel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Qualifying;

public class QualifyingSelectPanelComponent : MonoBehaviour
{
    private const int _countDownTime = 0;

    [Tooltip("英雄Icon")]
    [SerializeField]
    private GameObject _heroCellPrefab;

    [Tooltip("英雄Icon Root")]
    [SerializeField]
    private GameObject _heroCellRoot;

    [SerializeField]
    [Tooltip("关闭按钮")]
    private GameObject _closeNode;

    [SerializeField]
    [Tooltip("UIScrollView")]
    private UIScrollView _scrollView;

    [SerializeField]
    [Tooltip("倒计时节点")]
    private GameObject _timeNode;

    [SerializeField]
    [Tooltip("静态时间文字")]
    private UILabel _timeStatic;

    [Tooltip("动画时间文字")]
    [SerializeField]
    private UILabel _timeAnimation;

    [SerializeField]
    [Tooltip("匹配中")]
    private UILabel _matching;

    [Tooltip("玩家Icon列表")]
    [SerializeField]
    private List<QualifyingSelectPlayerIconlComponent> _playerIconList;

    /// <summary>
    /// Keyed by config id, not skinId, to resolve the skin id reported for other team members.
    /// </summary>
    private Dictionary<int, SkinItemConfig> staticHeroList = new Dictionary<int, SkinItemConfig>();
    private QualifyingSelectProxy _qualifyingSelectProxy;
    private QualifyingHeroCellComponent _lastClickHeroCell;
    private bool _isCountDown;

    private void Start()
    {
        List<SkinItemConfig> skinConfigItemList = Singleton<ConditionManager>.Instance.getSkinConfigItem();
        for (int i = 0; i < skinConfigItemList.Count; i++)
        {
            staticHeroList.Add(skinConfigItemList[i].id, skinConfigItemList[i]);
        }
        QualifyingNetManager.Instance.CancelMatchTeamHandle += S2C_CancelMatchTeam;
        _qualifyingSelectProxy = new QualifyingSelectProxy();
        RefreshUnlockHero();
        // The close button appears only after QualifyingConfig.ShowCloseButtonCountDown seconds;
        // StopShowCloseButton cancels this and hides it.
        Invoke("ShowCloseButton", QualifyingConfig.ShowCloseButtonCountDown);
    }

    private void OnDestroy()
    {
        QualifyingNetManager.Instance.CancelMatchTeamHandle -= S2C_CancelMatchTeam;
        _qualifyingSelectProxy = null;
    }

    private void Update()
    {
        // Escape opens the same confirmation as the close button.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickClose();
        }
    }

    public void StopShowCloseButton()
    {
        CancelInvoke("ShowCloseButton");
        _closeNode.SetActive(false);
    }

    public void RefreshPlayerIcon(List<QualifyingNetConfig.MembersData> dataLis)
    {
        for (int i = 0; i < _playerIconList.Count; i++)
        {
            QualifyingSelectPlayerIconlComponent playrtIcon = _playerIconList[i];
            // Slots map to members in list order; slots past the member count are reset to the
            // icon for skin 0 with an empty name.
            if (i < dataLis.Count)
            {
                QualifyingNetConfig.MembersData playerData = dataLis[i];
                // The local player is shown from UserDataManager's own skin and nickname rather
                // than the member entry; another member whose skin id is not in the index leaves
                // the slot unchanged.
                if (playerData.userId == UserDataManager.Instance.UserId)
                {
                    playrtIcon.RefreshShow(Utils.GetHeroIconName(UserDataManager.Instance.GetSkinResID()), UserDataManager.Instance.NickName, true);
                }
                else
                {
                    SkinItemConfig skinItemConfig = null;
                    if (staticHeroList.TryGetValue(playerData.skinId, out skinItemConfig))
                    {
                        playrtIcon.RefreshShow(Utils.GetHeroIconName(skinItemConfig.skinId), playerData.nickName, false);
                    }
                }
            }
            else
            {
                playrtIcon.RefreshShow(Utils.GetHeroIconName(0), string.Empty, false);
            }
        }
    }

    private void S2C_CancelMatchTeam(QualifyingNetConfig.CancelMatchTeamBase netData)
    {
        if (netData.data.operatorType == (int)QualifyingNetConfig.QualifyingOperatorType.EXIST)
        {
            UIManager.PopUI();
        }
    }

    public void OnClickClose()
    {
        UIClass testClass = UIManager.CreateUI(UIType.UI_TeamSelectTips);
        TeamTipsSelected tip = testClass.obj.GetComponent<TeamTipsSelected>();
        // A button value of 0 in the callback returns without sending; any other value sends the
        // cancel request.
        tip.setTips(2);
        tip.setButtonCallback(delegate (int mode, int button) {
            if (button == 0)
            {
                return;
            }
            QualifyingNetManager.Instance.C2S_CancelMatchTeam(QualifyingNetConfig.QualifyingOperatorType.EXIST);
        });
    }

    public void RefreshCountDown(int time)
    {
        // The first call switches from the matching label to the countdown node; later calls only
        // update both time labels.
        if (_matching.gameObject.activeInHierarchy)
        {
            _matching.gameObject.SetActive(false);
        }
        if (!_timeNode.activeInHierarchy)
        {
            _timeNode.SetActive(true);
        }
        _timeStatic.text = time.ToString();
        _timeAnimation.text = time.ToString();
    }

    public void StartCountDown(int time)
    {
        // While a countdown runs, further starts are ignored until it finishes.
        if (_isCountDown)
        {
            return;
        }
        _isCountDown = true;
        _matching.gameObject.SetActive(false);
        // Stops every coroutine on this component before starting the new countdown.
        StopAllCoroutines();
        StartCoroutine(CountDown(time));
    }

    private IEnumerator CountDown(int time)
    {
        _timeNode.SetActive(true);
        // Counts from time - 1 down to 0 once per second, e.g. time 3 shows 2, 1, 0, and copies
        // each value into QualifyingDataManager.CountDownTime; after the last wait it shows the
        // loading screen.
        for (int i = time - 1; i >= 0; i--)
        {
            _timeStatic.text = i.ToString();
            _timeAnimation.text = i.ToString();
            Singleton<QualifyingDataManager>.Instance.CountDownTime = i;
            yield return new WaitForSeconds(1f);
        }
        _isCountDown = false;
        UIManager.showLoading(true);
        yield return null;
    }

    private void OnClickHeroCell(GameObject heroCell)
    {
        QualifyingHeroCellComponent heroCellComponent = heroCell.GetComponent<QualifyingHeroCellComponent>();
        if (heroCellComponent == null)
        {
            return;
        }
        if (_lastClickHeroCell != null)
        {
            _lastClickHeroCell.SetIsSeleted(false);
        }
        heroCellComponent.SetIsSeleted(true);
        _lastClickHeroCell = heroCellComponent;
        // Stores both the resource id parsed from skinId and the config id; RefreshUnlockHero
        // compares the config id to preselect a cell.
        UserDataManager.Instance.SetSkinResID(int.Parse(heroCellComponent.HeroInfo.skinId));
        UserDataManager.Instance.setSkinId(heroCellComponent.HeroInfo.id);
    }

    private void ShowCloseButton()
    {
        if (_closeNode != null)
        {
            _closeNode.SetActive(true);
        }
    }

    private void RefreshUnlockHero()
    {
        // Cells are attached to the scroll view only when more than 12 heroes are unlocked;
        // otherwise dragging them does not scroll.
        bool canScroll = _qualifyingSelectProxy.UnLockHeroList.Count > 12;
        for (int i = 0; i < _qualifyingSelectProxy.UnLockHeroList.Count; i++)
        {
            SkinItemConfig heroInfo = _qualifyingSelectProxy.UnLockHeroList[i];
            GameObject heroCell = NGUITools.AddChild(_heroCellRoot, _heroCellPrefab);
            QualifyingHeroCellComponent heroCellComponent = heroCell.GetComponent<QualifyingHeroCellComponent>();
            // Even and odd rows alternate between two light blue shades.
            Color bgColor = i % 2 == 0 ? new Color(0.69f, 0.81f, 1f, 1f) : new Color(0.86f, 0.91f, 0.99f, 1f);
            heroCellComponent.Refresh(heroInfo, bgColor);
            if (canScroll)
            {
                heroCellComponent.SetScrollViewTarget(_scrollView);
            }
            // Preselects the cell matching the stored config id and records it so the next click
            // clears its highlight.
            if (UserDataManager.Instance.SkinId == heroInfo.id)
            {
                heroCellComponent.SetIsSeleted(true);
                _lastClickHeroCell = heroCellComponent;
            }
            UIEventListener.Get(heroCell).onClick = OnClickHeroCell;
        }
    }
}
