using System;
using UnityEngine;
using LitJson;

public partial class LoginPanelManager
{
    /// <summary>
    /// The 216 protocol test entry (Container/testProtocolBtn, sending its input216protocol) is
    /// shown and wired only in builds with IS_TEST_216_PROTOCOL set.
    /// </summary>
    private void ShowTest216Protocol()
    {
        Transform testBtn = transform.Find("Container/testProtocolBtn");
        if (testBtn == null)
        {
            return;
        }
        testBtn.gameObject.SetActive(IS_TEST_216_PROTOCOL);
        if (IS_TEST_216_PROTOCOL)
        {
            UIEventListener.Get(testBtn.gameObject).onClick = Click216Logic;
        }
    }

    /// <summary>
    /// Runs at start and on every change of the account's sync state. onClickBattleRoyaleBtn ignores
    /// a press while a sync is running, so the button waits then; otherwise it can be pressed (an
    /// account not yet synced is synced by the press).
    /// </summary>
    private void onUpdateBattleRoyaleUI(object obj)
    {
        bool syncing = Singleton<UserDataManager>.Instance.getUserSynchroizedType() == UserSynchroizedType.SynchronizedIng;
        if (m_btnBattleRoyaleStart != null)
        {
            m_btnBattleRoyaleStart.gameObject.SetActive(!syncing);
        }
        if (m_btnBattleRoyaleWait != null)
        {
            m_btnBattleRoyaleWait.gameObject.SetActive(syncing);
        }
        m_labelBattleRoyaleTitle.text = Singleton<LanguageManager>.Instance.getLanguageByTID("battle_royale_button_1");
        m_labelBattleRoyaleBtnLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_start_game");
        m_labelBattleRoyaleWaitBtnLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("activity_wait");
    }

    /// <summary>
    /// Reads the timed arena's schedule from the cloud section "section_time_battle"
    /// ({"open":1,"startTime":"2018-01-06 20:00:00","endTime":"2018-01-06 22:00:00"}) and sets the
    /// arena's first look: without the section, or when it is not open, the arena stays locked with
    /// the wait text; before the start it counts down; activityUpdate moves it on from there.
    /// </summary>
    private void checkTimeBattle()
    {
        string cloudData = DeviceHelper.getCloudData(2, "section_time_battle");
        _hasCloudData = cloudData != string.Empty;
        if (_hasCloudData)
        {
            JsonData json = JsonMapper.ToObject(cloudData);
            _activityIsOpen = (int)json["open"] > 0;
            _startDateTime = DateTime.Parse((string)json["startTime"]);
            _endDateTime = DateTime.Parse((string)json["endTime"]);
        }
        resetTimeActivityLanguage();
        if (timeActivityLock && timeActivityTime && timeActivityBtn)
        {
            bool waiting = _activityIsOpen && DateTime.Now < _startDateTime;
            timeActivityLock.gameObject.SetActive(!waiting);
            timeActivityTime.gameObject.SetActive(waiting);
            timeActivityBtn.gameObject.SetActive(false);
        }
    }
}
