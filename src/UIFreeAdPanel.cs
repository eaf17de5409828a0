/*
 * Shows the free-gold offer for watching a login video. initUI sets localized texts and a fixed
 * reward of 400, then refreshUI asks AdsManager whether the play button is usable and which hint
 * to show. OnPlayBtnClick asks AdsManager to show the video and redraws if that fails.
 * videoComplete plays the reward fly-out and then redraws. Ad steps are reported through
 * InfocUtils with a scene and a number.
 */
using UnityEngine;

public class UIFreeAdPanel : MonoBehaviour {

    public UILabel titleLabel;
    public UILabel desLabel;
    public UILabel goldLabel;
    public UILabel alertLabel;
    public UIButton playBtn;
    public UILabel btnLabel;
    public UISprite disableSp;
    public UIWidget actWidget;
    public UILabel disBtnLabel;

	// Use this for initialization
	void Start () {
        initUI();
	}
	
    void initUI()
    {
        titleLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("ads_free_goldencoins_title");
        desLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("ads_free_goldencoins_desc1");
        // The same fixed 400 is shown here and on the animation's Number label.
        goldLabel.text = "x" + 400;
        btnLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("ads_free_goldencoins_watch_button");
        disBtnLabel.text = Singleton<LanguageManager>.Instance.getLanguageByTID("ads_free_goldencoins_watch_button");
		UILabel actNumLabel = actWidget.transform.FindChild("Number").GetComponent<UILabel>();
        actNumLabel.text = 400.ToString();

        refreshUI();
    }

    public void refreshUI()
    {
		InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_LOGIN_VIDEO, 4);
		bool videoIsCanShow  = Singleton<AdsManager>.Instance.loginVideoIsCanShow();
        string alertStr = Singleton<LanguageManager>.Instance.getLanguageByTID("ads_free_goldencoins_desc2");
        // The button is enabled only when the video can show and curVideoNum is above zero.
        if (!videoIsCanShow)
        {
            alertStr = "[3A4152FF]" + Singleton<LanguageManager>.Instance.getLanguageByTID("ads_free_goldencoins_tips2") + "[-]";
            playBtn.isEnabled = false;
        }
		else if (Singleton<AdsManager>.Instance.curVideoNum > 0)
        {
            playBtn.isEnabled = true;
        }
        else
        {
            playBtn.isEnabled = false;
        }
        // When no views remain, this hint replaces the earlier one even if the video could show;
        // both hints are wrapped in an NGUI color tag.
        if (Singleton<AdsManager>.Instance.curVideoNum <= 0)
        {
            alertStr = "[3A4152FF]" + Singleton<LanguageManager>.Instance.getLanguageByTID("ads_free_goldencoins_tips1") + "[-]";
        }
        // Any {0} in the chosen text gets the remaining view count, for example 3.
        alertLabel.text = string.Format(alertStr, Singleton<AdsManager>.Instance.curVideoNum.ToString()); 

        // When enabled, the real button is shown and reported; when disabled, the grey sprite is
        // shown instead.
        if (playBtn.isEnabled)
        {
            InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_LOGIN_VIDEO, 1);
            InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_STORE_ByStore, 1);
            playBtn.gameObject.SetActive(true);
            disableSp.gameObject.SetActive(false);
        }
        else
        {
            playBtn.gameObject.SetActive(false);
            disableSp.gameObject.SetActive(true);
        }
    }

    public void OnReturnBtnClick()
    {
        Singleton<AudioManager>.Instance.playButton();
        UIManager.PopUI();
    }

    public void OnPlayBtnClick()
    {
        Singleton<AudioManager>.Instance.playButton();
        // On failure the panel redraws so the button matches the current state; on success only
        // the report is sent, and the reward comes later through videoComplete.
        bool success = Singleton<AdsManager> .Instance.showLoginVideo(true);
		if(!success){
			refreshUI();
			return;
		}
		InfocUtils.reportAdsArchive(AdsManager.AD_SENCE.SENCE_LOGIN_VIDEO, 2);
    }

    public void videoComplete()
    {
        showRewardAnimation();
        refreshUI();
    }
    public void showRewardAnimation()
    {
        actWidget.gameObject.SetActive(true);
        TweenPosition actPisition = actWidget.GetComponent<TweenPosition>();
        TweenAlpha actApple = actWidget.GetComponent<TweenAlpha>();
        if (actPisition)
        {
            // Reset before playing so a repeated reward starts again from the start position.
            actPisition.ResetToBeginning();
            actPisition.PlayForward();
            // Hides the widget once the move finishes.
            EventDelegate.Callback onFinish = delegate {
                actWidget.gameObject.SetActive(false);
            };
            EventDelegate.Add(actPisition.onFinished, onFinish);
        }
        if (actApple)
        {
            actApple.ResetToBeginning();
            actApple.PlayForward();

        }
    }
}
