/*
 * Runs a settings panel. Awake locates and hides three sub-containers. Start wires the click
 * handlers, localizes every label, highlights the language tile for the current language and draws
 * the music and sound toggles. Language tiles are named language1 to language8, and
 * selectLanguageCallback maps each name to a SystemLanguage, stores it, and moves the highlight
 * from the previously selected tile to the new one. The data-management and don't-collect
 * sub-panels slide in and out with TweenPosition, and the languages list is hidden while the
 * don't-collect panel is open. Closing reverses the container tweens, then pops this UI and
 * refreshes the start screen.
 */
using System;
using System.Collections;
using UnityEngine;

public class SettingPanelManager : MonoBehaviour
{
	public GameObject closeButton;

	public GameObject languageParentNodes;

	public GameObject musicGroup;

	public GameObject soundGroup;

	public GameObject languageTile;

	/// <summary>
	/// Tile currently drawn as selected. It starts from the inspector value and is replaced after
	/// each successful selection, so clicking the same tile again returns early.
	/// </summary>
	public GameObject defaultLanguageNode;

	public GameObject musicButton;

	public GameObject soundButton;

	public GameObject syncDataButton;

	public UILabel idLabel;

	/// <summary>
	/// Assigned in Start from Button_fankui/fankuiLabel, so updateLanguage must not run before that
	/// assignment.
	/// </summary>
	private UILabel feedbackLabel;

	public UILabel privacyRightLabel;

	public UILabel versionLabel;

	public UIButton loginButton;

	public UILabel m_labelLogin;

	public UIButton m_btnPrivacy;

	private innerPushSettingGameData _setData;

	private bool m_bClickLoginBtnFlag;

	public UIButton Btn_About;

	public UILabel Txt_About;

	public UIButton Btn_DataPanelReturn;

	public UILabel Txt_DataPanelReturn;

	public UIButton Btn_Services;

	public UILabel Txt_Services;

	public UIButton Btn_Choice;

	public UILabel Txt_Choice;

	public UIButton Btn_DeleteData;

	public UILabel Txt_DeleteData;

	public UIButton Btn_DontCollect;

	public UILabel Txt_DontCollect;

	/// <summary>
	/// Found by object name in Awake rather than assigned in the inspector.
	/// </summary>
	private TweenPosition DataManagentCon;

	public UILabel Txt_Title;

	public UILabel Txt_Description;

	public UIButton Btn_Restart;

	public UILabel Txt_Restart;

	public UIButton Btn_Cancel;

	public UILabel Txt_Cancel;

	private TweenPosition DontCollectCon;

	private GameObject RestartTipCon;

	public UILabel Txt_RestartTips;

	private void Awake()
	{
		// On the channel isHiddenIcon matches, the rate and feedback buttons are switched off
		// before any other setup.
		if (isHiddenIcon())
		{
			transform.Find("moveContainer2/Button_rate").gameObject.SetActive(false);
			transform.Find("moveContainer2/Button_fankui").gameObject.SetActive(false);
		}
		// Passing true includes inactive children, so containers disabled in the scene are still
		// found. If any of the three names is absent, its field stays null and the SetActive calls
		// below throw.
		Transform[] componentsInChildren = GetComponentsInChildren<Transform>(true);
		foreach (Transform transform in componentsInChildren)
		{
			if (transform.name == "DataManagentCon")
			{
				DataManagentCon = transform.GetComponent<TweenPosition>();
			}
			else if (transform.name == "DontCollectCon")
			{
				DontCollectCon = transform.GetComponent<TweenPosition>();
			}
			else if (transform.name == "RestartTipCon")
			{
				RestartTipCon = transform.gameObject;
			}
		}
		// All three sub-panels start hidden until a button opens them.
		DataManagentCon.gameObject.SetActive(false);
		DontCollectCon.gameObject.SetActive(false);
		RestartTipCon.SetActive(false);
	}

	private void Start()
	{
		// The About button is shown only for two specific channel strings and hidden for every
		// other channel.
		if (DeviceHelper.getChannel().Equals("gp"))
		{
			Btn_About.gameObject.SetActive(true);
		}
        else if (DeviceHelper.getChannel().Equals("taptap"))
        {
            Btn_About.gameObject.SetActive(true);
        }

		else
		{
			Btn_About.gameObject.SetActive(false);
		}
		// Combines the app version with the game config version. For example, "1.2.0" and "15"
		// give "1.2.0(15)".
		versionLabel.text = Application.version + "(" + Singleton<NativeDataManager>.Instance.getGameConfigVersion() + ")";
		UIEventListener.Get(closeButton.gameObject).onClick = ButtonClose;
		UIEventListener.Get(musicButton.gameObject).onClick = MusicControllButtonCallBack;
		UIEventListener.Get(soundButton.gameObject).onClick = SoundEffectControllerButtonCallBack;
		Transform transform2 = base.transform.Find("moveContainer2").FindChild("Button_fankui");
		feedbackLabel = transform2.FindChild("fankuiLabel").gameObject.GetComponent<UILabel>();
		UIEventListener.Get(transform2.gameObject).onClick = OnFeedBack;
		// The (bool) cast uses Unity's object truth test, so an unassigned or destroyed reference
		// counts as false.
		if ((bool)languageParentNodes)
		{
			// Expects exactly eight child tiles, language1 to language8. If any one is missing,
			// FindChild returns null and .gameObject throws.
			for (int i = 0; i < 8; i++)
			{
				GameObject gameObject = languageParentNodes.transform.FindChild("language" + (i + 1)).gameObject;
				UIEventListener.Get(gameObject).onClick = selectLanguageCallback;
			}
		}
		else
		{
			Debugger.Log("languageParentNodes : is null");
		}
		// On the CN channel, two specific native channel strings also hide the feedback button.
		if (UmengUtils.m_channel == ChannelType.CN)
		{
			if (Singleton<AndroidNativeUtils>.Instance.getChanel().Equals("jiuyou") || Singleton<AndroidNativeUtils>.Instance.getChanel().Equals("wdj"))
			{
				transform2.gameObject.SetActive(false);
			}
		}
        // Localizes the labels before a tile is selected. selectLanguageCallback calls
        // updateLanguage again afterwards.
        updateLanguage();
		// Maps the current language to a tile index using the same table as
		// selectLanguageCallback: English 1, Portuguese 2, Spanish 3, Russian 4, ChineseSimplified
		// 5, ChineseTraditional 6, Japanese 7, Korean 8. Any other language leaves no tile
		// highlighted. The call also plays the button sound, clears the stored notice data and
		// re-sets the language, unless the tile matches defaultLanguageNode.
		if (Singleton<LanguageManager>.Instance.getLanguageType() == SystemLanguage.ChineseSimplified)
		{
			GameObject go = languageParentNodes.transform.FindChild("language" + 5).gameObject;
			selectLanguageCallback(go);
		}
		else if (Singleton<LanguageManager>.Instance.getLanguageType() == SystemLanguage.English)
		{
			GameObject go2 = languageParentNodes.transform.FindChild("language" + 1).gameObject;
			selectLanguageCallback(go2);
		}
		else if (Singleton<LanguageManager>.Instance.getLanguageType() == SystemLanguage.Portuguese)
		{
			GameObject go3 = languageParentNodes.transform.FindChild("language" + 2).gameObject;
			selectLanguageCallback(go3);
		}
		else if (Singleton<LanguageManager>.Instance.getLanguageType() == SystemLanguage.Spanish)
		{
			GameObject go4 = languageParentNodes.transform.FindChild("language" + 3).gameObject;
			selectLanguageCallback(go4);
		}
		else if (Singleton<LanguageManager>.Instance.getLanguageType() == SystemLanguage.Russian)
		{
			GameObject go5 = languageParentNodes.transform.FindChild("language" + 4).gameObject;
			selectLanguageCallback(go5);
		}
		else if (Singleton<LanguageManager>.Instance.getLanguageType() == SystemLanguage.ChineseTraditional)
		{
			GameObject go6 = languageParentNodes.transform.FindChild("language" + 6).gameObject;
			selectLanguageCallback(go6);
		}
		else if (Singleton<LanguageManager>.Instance.getLanguageType() == SystemLanguage.Japanese)
		{
			GameObject go7 = languageParentNodes.transform.FindChild("language" + 7).gameObject;
			selectLanguageCallback(go7);
		}
		else if (Singleton<LanguageManager>.Instance.getLanguageType() == SystemLanguage.Korean)
		{
			GameObject go8 = languageParentNodes.transform.FindChild("language" + 8).gameObject;
			selectLanguageCallback(go8);
		}
		if ((bool)musicButton)
		{
			updateMusicControllButtonState(musicButton);
		}
		if ((bool)soundButton)
		{
			updateSoundControllButtonState(soundButton);
		}
		if ((bool)idLabel)
		{
			idLabel.text = Singleton<TempNetData>.Instance.userId.ToString();
		}
		// When the channel id returned is 17, the sync-data button is hidden.
		if (NetForNotice.Instance.GetChannel() == 17)
		{
			syncDataButton.SetActive(false);
		}
        if (loginButton != null) {
            loginButton.gameObject.SetActive(false);
        }
        if (m_btnPrivacy != null)
            m_btnPrivacy.gameObject.SetActive(true);
        // Paired with the removal in OnDestroy. The handler only re-reads the user id into
        // idLabel.
        EventDispatcher.instance.AddEventListener(EventNameList.eEventUpdateIdUI, onUpdateUI);
        // Both data buttons are shown only when checkIsGDPREnforcedCountry returns true.
        Btn_DeleteData.gameObject.SetActive(CMPGDPRUtils.Instance.checkIsGDPREnforcedCountry());
        Btn_DontCollect.gameObject.SetActive(CMPGDPRUtils.Instance.checkIsGDPREnforcedCountry());

        // These buttons all share OnButtonClick, which tells them apart by comparing the clicked
        // object.
        UIEventListener.Get(Btn_About.gameObject).onClick = OnButtonClick;
        UIEventListener.Get(Btn_DataPanelReturn.gameObject).onClick = OnButtonClick;
        UIEventListener.Get(Btn_Services.gameObject).onClick = OnButtonClick;
        UIEventListener.Get(Btn_Choice.gameObject).onClick = OnButtonClick;
        UIEventListener.Get(Btn_DeleteData.gameObject).onClick = OnButtonClick;
        UIEventListener.Get(Btn_DontCollect.gameObject).onClick = OnButtonClick;
        UIEventListener.Get(Btn_Cancel.gameObject).onClick = OnButtonClick;
        RestartTipCon.SetActive(false);
    }

	private void OnDestroy()
	{
		EventDispatcher.instance.RemoveEventListener(EventNameList.eEventUpdateIdUI, onUpdateUI);
	}

	private void onUpdateUI(object obj)
	{
		if ((bool)idLabel)
		{
			idLabel.text = Singleton<TempNetData>.Instance.userId.ToString();
		}
	}

	/// <summary>
	/// Coroutine that sets the label after a 0.001 s wait, which in practice lands on a later
	/// frame.
	/// </summary>
	private IEnumerator loadText(UILabel ui_label, string str)
	{
		yield return new WaitForSeconds(0.001f);
		ui_label.text = str;
	}

	private IEnumerator loadImage(UITexture ui_texture, string imagePath)
	{
		WWW www = new WWW("file://" + imagePath);
		yield return www;
		if (www != null && string.IsNullOrEmpty(www.error))
		{
			ui_texture.mainTexture = www.texture;
		}
	}

	/// <summary>
	/// Asks the start screen's LoginPanelManager to refresh its inner-push view. It does nothing on
	/// the CN channel or when the start UI is not open.
	/// </summary>
	private void StartUIUpdateReddot()
	{
		if (UmengUtils.m_channel == ChannelType.CN)
		{
			return;
		}
		GameObject ui = UIManager.GetUI(UIType.UI_Start);
		if ((bool)ui)
		{
			LoginPanelManager component = ui.GetComponent<LoginPanelManager>();
			if ((bool)component)
			{
				component.refreshInnerPushUI();
			}
		}
	}

	public void clickInnerPush()
	{
		Debugger.Log("innerPush clickInnerPush1");
		DeviceHelper.clickSettingInnerCard(_setData.getJsonString());
		Debugger.Log("innerPush clickInnerPush2");
	}

	/// <summary>
	/// Dispatches on object identity against the button fields. A GameObject matching none of them
	/// does nothing.
	/// </summary>
	public void OnButtonClick(GameObject btn)
	{
		if (btn == Btn_About.gameObject)
		{
			DataManagentCon.gameObject.SetActive(true);
			DataManagentCon.PlayForward();
		}
		else if (btn == Btn_DataPanelReturn.gameObject)
		{
			// Return slides the data panel back. If the don't-collect panel is also open, it
			// slides back too, and the languages list returns after 0.3 s.
			DataManagentCon.PlayReverse();
			if (DontCollectCon.gameObject.activeSelf)
			{
				DontCollectCon.PlayReverse();
				// Invoke refers to ShowScrollView by its string name, so renaming that method
				// silently stops this call.
				Invoke("ShowScrollView", 0.3f);
			}
		}
		else if (btn == Btn_Services.gameObject)
		{
			DeviceHelper.openURLWebView("http://www.legal-pages.example/protocol/site/tos.html");
		}
		else if (btn == Btn_Choice.gameObject)
		{
			DeviceHelper.openURLWebView("http://www.legal-pages.example/protocol/site/ad-choice.html");
		}
		else if (btn == Btn_DeleteData.gameObject)
		{
			DeviceHelper.openURLWebView("http://www.legal-pages.example/en-us/opt-out/index.html?pkg=com.example.arrow.io");
		}
		else if (btn == Btn_DontCollect.gameObject)
		{
			// Opens the don't-collect panel and hides the languages list, which ShowScrollView
			// restores when the panel closes.
			DontCollectCon.gameObject.SetActive(true);
			DontCollectCon.PlayForward();
			transform.FindChild("moveContainer1/languages").gameObject.SetActive(false);
		}
		else if (btn == Btn_Cancel.gameObject)
		{
			DontCollectCon.PlayReverse();
			Invoke("ShowScrollView", 0.3f);
		}
		else if (btn == Btn_Restart.gameObject)
		{
			// Records the opt-out: reports it, clears stay-informed, shows the restart tip, stores
			// 0 under GDPR_AGREED_COLLECT_DATA, withdraws the ad SDK's consent and passes false to
			// the native interstitial setting.
			InfocUtils.ReportSetGDPRSetting();
			bool value = false;
			CMPGDPRUtils.Instance.setGDPRAgreedAdStayInformed(value);
			RestartTipCon.SetActive(true);
			PlayerPrefs.SetInt("GDPR_AGREED_COLLECT_DATA", 0);
			IronSource.Agent.setConsent(false);
			DeviceHelper.InsertScreenAdShowInformed(value);
		}
    }

	/// <summary>
	/// Reached only through Invoke by name, 0.3 s after the don't-collect panel starts closing.
	/// </summary>
	private void ShowScrollView()
	{
		transform.FindChild("moveContainer1/languages").gameObject.SetActive(true);
	}

	private void OnApplicationPause(bool isPause)
	{
	}

	/// <summary>
	/// The parameter is unused but keeps the click-delegate signature. It only hides
	/// moveContainer2/showPanel.
	/// </summary>
	public void ClsoeShowPanel(GameObject go)
	{
		GameObject showPanel = base.gameObject.transform.FindChild("moveContainer2/showPanel").gameObject;
		showPanel.SetActive(false);
	}

	public void onClickLoginBtn()
	{
	}

	/// <summary>
	/// Re-reads every panel label from LanguageManager by text id. It runs in Start and after each
	/// language change. m_labelLogin is the only label checked for null; the others must be
	/// assigned.
	/// </summary>
	private void updateLanguage()
	{
		if (Singleton<SoundManager>.Instance.getSound())
		{
			soundGroup.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("sound");
		}
		else
		{
			soundGroup.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("sound");
		}
		if (Singleton<SoundManager>.Instance.getMusic())
		{
			musicGroup.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("music");
		}
		else
		{
			musicGroup.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("music");
		}
		languageTile.GetComponent<UILabel>().text = Singleton<LanguageManager>.Instance.getLanguageByTID("language");
		feedbackLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("problem_feedback");
		privacyRightLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("button_privacypolicy");
		if (m_labelLogin != null)
		{
			m_labelLogin.text = Singleton<LanguageManager>.Instance.getLanguageByTID("Data restore");
		}
        Txt_About.text = Singleton<LanguageManager>.Instance.getLanguageByTID("gdpr_about");
        Txt_DataPanelReturn.text = Singleton<LanguageManager>.Instance.getLanguageByTID("gdpr_back");
        Txt_Services.text = Singleton<LanguageManager>.Instance.getLanguageByTID("gdpr_terms_of_service");
        Txt_Choice.text = Singleton<LanguageManager>.Instance.getLanguageByTID("gdpr_ad_choices");
        Txt_DeleteData.text = Singleton<LanguageManager>.Instance.getLanguageByTID("gdpr_delete_my_data");
        Txt_DontCollect.text = Singleton<LanguageManager>.Instance.getLanguageByTID("gdpr_dont_collect_data");
        Txt_Title.text = Singleton<LanguageManager>.Instance.getLanguageByTID("gdpr_dont_collect_data");
        Txt_Description.text = Singleton<LanguageManager>.Instance.getLanguageByTID("gdpr_dont_collect_data_desc");
        Txt_Restart.text = Singleton<LanguageManager>.Instance.getLanguageByTID("gdpr_restart");
        Txt_Cancel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("gdpr_cancel");
        Txt_RestartTips.text = Singleton<LanguageManager>.Instance.getLanguageByTID("gdpr_restart_desc");
	}

    /// <summary>
    /// Polls every frame. While the id label reads "-1" or "0", it keeps copying the current userId
    /// into it.
    /// </summary>
    void Update()
    {
        if(idLabel&&(idLabel.text == "-1" || idLabel.text == "0"))
        {
            idLabel.text = Singleton<TempNetData>.Instance.userId.ToString();
        }
    }

	/// <summary>
	/// Handles a language tile click and Start's initial selection. The object name decides which
	/// language is applied.
	/// </summary>
	public void selectLanguageCallback(GameObject obj)
	{
		Debugger.Log("press Button " + obj.name);
		Singleton<AudioManager>.Instance.playButton();
		// Clicking the already selected tile only plays the sound.
		if ((bool)defaultLanguageNode && defaultLanguageNode.name == obj.name)
		{
			return;
		}
		// The notice version and JSON are cleared before the background check. A tile lacking
		// bg_white or bg_red still clears them, but changes no language or highlight.
		Singleton<NativeDataManager>.Instance.SetNoticeVersion(string.Empty);
		Singleton<NativeDataManager>.Instance.SetNoticeJsonData(string.Empty);
		if (!(obj.transform.FindChild("bg_white") != null) || !(obj.transform.FindChild("bg_red") != null))
		{
			return;
		}
		Transform transform = obj.transform.FindChild("bg_red");
		if ((bool)transform)
		{
			transform.gameObject.SetActive(true);
		}
		Transform transform2 = obj.transform.FindChild("bg_white");
		if ((bool)transform2)
		{
			transform2.gameObject.SetActive(false);
		}
		UILabel uILabel = obj.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
		if ((bool)uILabel)
		{
			// Marks the new tile with the red background and a dark grey label. The previous tile
			// is reset to white further down.
			uILabel.color = new Color(0.35686275f, 0.3647059f, 0.3764706f);
		}
		if (obj.name == "language1")
		{
			Singleton<LanguageManager>.Instance.setLanguageType(SystemLanguage.English);
			Singleton<NativeDataManager>.Instance.SetLanguage(SystemLanguage.English);
		}
		else if (obj.name == "language2")
		{
			Singleton<LanguageManager>.Instance.setLanguageType(SystemLanguage.Portuguese);
			Singleton<NativeDataManager>.Instance.SetLanguage(SystemLanguage.Portuguese);
		}
		else if (obj.name == "language3")
		{
			Singleton<LanguageManager>.Instance.setLanguageType(SystemLanguage.Spanish);
			Singleton<NativeDataManager>.Instance.SetLanguage(SystemLanguage.Spanish);
		}
		else if (obj.name == "language4")
		{
			Singleton<LanguageManager>.Instance.setLanguageType(SystemLanguage.Russian);
			Singleton<NativeDataManager>.Instance.SetLanguage(SystemLanguage.Russian);
		}
		else if (obj.name == "language5")
		{
			Singleton<LanguageManager>.Instance.setLanguageType(SystemLanguage.ChineseSimplified);
			Singleton<NativeDataManager>.Instance.SetLanguage(SystemLanguage.ChineseSimplified);
		}
		else if (obj.name == "language6")
		{
			Singleton<LanguageManager>.Instance.setLanguageType(SystemLanguage.ChineseTraditional);
			Singleton<NativeDataManager>.Instance.SetLanguage(SystemLanguage.ChineseTraditional);
		}
		else if (obj.name == "language7")
		{
			Singleton<LanguageManager>.Instance.setLanguageType(SystemLanguage.Japanese);
			Singleton<NativeDataManager>.Instance.SetLanguage(SystemLanguage.Japanese);
		}
		else if (obj.name == "language8")
		{
			Singleton<LanguageManager>.Instance.setLanguageType(SystemLanguage.Korean);
			Singleton<NativeDataManager>.Instance.SetLanguage(SystemLanguage.Korean);
		}
		// Refreshes this panel, the start screen and any other registered UI, in that order, after
		// the language has been stored.
		updateLanguage();
		StartUIUpdateLanguage();
		Singleton<LanguageManager>.Instance.updateUILanguage();
		// The previous tile is reset only if it has both background children. Either way, it stops
		// being the selection.
		if ((bool)defaultLanguageNode && defaultLanguageNode.transform.FindChild("bg_white") != null && defaultLanguageNode.transform.FindChild("bg_red") != null)
		{
			Transform transform3 = defaultLanguageNode.transform.FindChild("bg_red");
			if ((bool)transform3)
			{
				transform3.gameObject.SetActive(false);
			}
			UILabel uILabel2 = defaultLanguageNode.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
			if ((bool)uILabel2)
			{
				uILabel2.color = Color.white;
			}
			Transform transform4 = defaultLanguageNode.transform.FindChild("bg_white");
			if ((bool)transform4)
			{
				transform4.gameObject.SetActive(true);
			}
		}
		defaultLanguageNode = obj;
	}

	/// <summary>
	/// Flips the sound setting first, then redraws the toggle from the new value.
	/// </summary>
	public void SoundEffectControllerButtonCallBack(GameObject obj)
	{
		if (obj != null)
		{
			Singleton<AudioManager>.Instance.playButton();
			Singleton<SoundManager>.Instance.changeSound();
			updateSoundControllButtonState(obj);
		}
	}

	public void OnFeedBack(GameObject obj)
	{
		Singleton<AudioManager>.Instance.playButton();
		DeviceHelper.openFeedBack();
	}

	/// <summary>
	/// Draws a toggle from the sound setting. When on, the "button" knob moves to x = 25 with a
	/// blue sprite; when off, it moves to x = -25 with a grey sprite. The y and z positions are
	/// kept. Nothing changes if the object has no UISprite.
	/// </summary>
	public void updateSoundControllButtonState(GameObject obj)
	{
		UISprite component = obj.GetComponent<UISprite>();
		if ((bool)component && Singleton<SoundManager>.Instance.getSound())
		{
			Transform transform = obj.transform.FindChild("button").transform;
			if ((bool)transform)
			{
				transform.localPosition = new Vector3(25f, transform.localPosition.y, transform.localPosition.z);
			}
			component.color = new Color(0.3764706f, 0.6117647f, 1f);
		}
		else if ((bool)component && !Singleton<SoundManager>.Instance.getSound())
		{
			Transform transform2 = obj.transform.FindChild("button").transform;
			if ((bool)transform2)
			{
				transform2.localPosition = new Vector3(-25f, transform2.localPosition.y, transform2.localPosition.z);
			}
			component.color = new Color(0.76862746f, 0.7882353f, 0.827451f);
		}
	}

	/// <summary>
	/// Flips the music setting first, then redraws the toggle from the new value.
	/// </summary>
	public void MusicControllButtonCallBack(GameObject obj)
	{
		if (obj != null)
		{
			Singleton<AudioManager>.Instance.playButton();
			Singleton<SoundManager>.Instance.changeMusic();
			updateMusicControllButtonState(obj);
		}
	}

	/// <summary>
	/// Same layout as the sound toggle: knob at x = 25 when on and -25 when off. Only the "on"
	/// color differs.
	/// </summary>
	public void updateMusicControllButtonState(GameObject obj)
	{
		UISprite component = obj.GetComponent<UISprite>();
		if ((bool)component && Singleton<SoundManager>.Instance.getMusic())
		{
			Transform transform = obj.transform.FindChild("button").transform;
			if ((bool)transform)
			{
				transform.localPosition = new Vector3(25f, transform.localPosition.y, transform.localPosition.z);
			}
			component.color = new Color(0.22352941f, 0.43137255f, 0.88235295f);
		}
		else if ((bool)component && !Singleton<SoundManager>.Instance.getMusic())
		{
			Transform transform2 = obj.transform.FindChild("button").transform;
			if ((bool)transform2)
			{
				transform2.localPosition = new Vector3(-25f, transform2.localPosition.y, transform2.localPosition.z);
			}
			component.color = new Color(0.76862746f, 0.7882353f, 0.827451f);
		}
	}

	/// <summary>
	/// Reverses both slide-in tweens. moveContainer1 runs 0.15 s after a 0.15 s delay, ending at
	/// 0.3 s, while moveContainer2 runs 0.2 s after 0.05 s, ending at 0.25 s. So the second
	/// container is already back when the first finishes and pops the UI.
	/// </summary>
	public void ButtonClose(GameObject obj)
	{
		Singleton<AudioManager>.Instance.playButton();
		TweenPosition component = base.gameObject.transform.FindChild("moveContainer1").GetComponent<TweenPosition>();
		if ((bool)component)
		{
			component.duration = 0.15f;
			component.delay = 0.15f;
			component.PlayReverse();
			component.style = UITweener.Style.Once;
			// Runs when moveContainer1's reverse finishes. It pops this UI, then refreshes the
			// start screen's language and inner-push view.
			EventDelegate.Callback onMoveFinished = delegate
			{
				Debugger.Log("move finished");
				UIManager.PopUI();
				StartUIUpdateLanguage();
				StartUIUpdateReddot();
			};
			EventDelegate.Add(component.onFinished, onMoveFinished);
		}
		TweenPosition component2 = base.gameObject.transform.FindChild("moveContainer2").GetComponent<TweenPosition>();
		if ((bool)component2)
		{
			component2.duration = 0.2f;
			component2.delay = 0.05f;
			component2.style = UITweener.Style.Once;
			component2.PlayReverse();
		}
		// Also slides the data panel back in case it was open when closing.
		if (DataManagentCon != null)
		{
			DataManagentCon.PlayReverse();
		}
    }

	/// <summary>
	/// Lets the start screen re-localize after a language change. It does nothing if the start UI
	/// is not open.
	/// </summary>
	private void StartUIUpdateLanguage()
	{
		GameObject ui = UIManager.GetUI(UIType.UI_Start);
		if ((bool)ui)
		{
			LoginPanelManager component = ui.GetComponent<LoginPanelManager>();
			if ((bool)component)
			{
				component.updateLanguage();
			}
		}
    }

	/// <summary>
	/// Only logs focus changes.
	/// </summary>
	private void OnApplicationFocus(bool isFocus)
	{
		if (isFocus)
		{
			Debugger.Log("focus is true");
		}
		else
		{
			Debugger.Log("focus is false");
		}
	}

	/// <summary>
	/// Opens the privacy policy page in a web view.
	/// </summary>
	public void OnPrivacyRightButtonClick()
	{
		DeviceHelper.openURLWebView("http://www.legal-pages.example/protocol/site/privacy.html");
	}

	/// <summary>
	/// Plays the button sound, then hands off to RateManager.
	/// </summary>
	public void OnRateButtonClick()
	{
		Singleton<AudioManager>.Instance.playButton();
		RateManager.OpenUrl();
	}

	/// <summary>
	/// Returns true only when the native channel equals one specific string. Awake uses it to hide
	/// the rate and feedback buttons.
	/// </summary>
	public bool isHiddenIcon()
	{
		return Singleton<AndroidNativeUtils>.Instance.getChanel().Equals("oppo");
	}
}
