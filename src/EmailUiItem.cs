/*
 * One row in the mailbox list, showing an email's title, received time, time left, read state,
 * selection highlight and an unclaimed-reward badge. The panel must call SetEmailData right after
 * creating the row, because Start redraws from curEmailData and the panel. Clicking a row marks it
 * read, moves the highlight from the previously selected row, makes it the panel's
 * readingEmailItem and fills the panel's detail area.
 */
using UnityEngine;

public class EmailUiItem : MonoBehaviour {

	public EmailItem curEmailData;
	private EmailPanel emailPanel;
	private GameObject noReadIcon;
	private GameObject noReadBg;
	private GameObject readingBg;
	private GameObject haveReadIcon;
	private UILabel emailTitle;
	private UILabel receiveTime;
	private GameObject littleRewardIcon;
	private UILabel leftTime;

	void Awake()
	{
		InitComponents ();
	}
	// Use this for initialization
	void Start () {
		RefrshEmailUi ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void InitComponents()
	{
		noReadIcon = transform.Find ("noReadIcon").gameObject;
		noReadBg = transform.Find ("noReadBg").gameObject;
		readingBg = transform.Find ("readingBg").gameObject;
		haveReadIcon = transform.Find ("haveReadIcon").gameObject;
		emailTitle = transform.Find ("emailTitle").GetComponent<UILabel>();
		receiveTime= transform.Find ("receiveTime").GetComponent<UILabel>();
		littleRewardIcon = transform.Find ("littleRewardIcon").gameObject;
		leftTime = transform.Find ("leftTime").GetComponent<UILabel> ();

		UIEventListener.Get (this.gameObject).onClick = OnClickRead;
	}

	public void RefrshEmailUi()
	{
		EmailUiItem readingEmail = emailPanel.readingEmailItem;
		bool isReading = (readingEmail == this);
		noReadBg.SetActive (!isReading);
		readingBg.SetActive (isReading);

		haveReadIcon.SetActive (curEmailData.hasRead);
		noReadIcon.SetActive (!curEmailData.hasRead);
		emailTitle.text = curEmailData.title;
		receiveTime.text = Singleton<LocalEmailManager>.Instance.GetReceiveTime (curEmailData);
		// The badge shows only while a reward exists and has not been claimed.
		littleRewardIcon.SetActive (curEmailData.hasReward && !curEmailData.hasReceive);
		leftTime.text = Singleton<LocalEmailManager>.Instance.GetLeftEmailTime (curEmailData);
	}

	public void SetEmailData(EmailItem email,EmailPanel emailPanel)
	{
		curEmailData = email;
		this.emailPanel = emailPanel;
	}

	public void ChangeToReading()
	{
		// An active noReadIcon marks an email not yet opened here, so the analytics event, the
		// hasRead flag and the save through the panel happen only on the first open.
		if(noReadIcon.activeSelf)
		{
			FentaRel.TKEventOfValue("TKE_FIRST_READ_EMAIL", curEmailData.id.ToString());
			noReadIcon.SetActive(false);
			haveReadIcon.SetActive(true);
			curEmailData.hasRead = true;
			emailPanel.SaveCurEmail();
		}
		noReadBg.SetActive(false);
		readingBg.SetActive (true);
	}

	public void ChangeToNoReading()
	{
		noReadBg.SetActive(true);
		readingBg.SetActive (false);
	}

	public void OnClickRead( GameObject obj)
	{
		// A second click on the already selected row changes nothing.
		if(emailPanel.readingEmailItem == this)
		{
			return;
		}
		ChangeToReading ();

		if (emailPanel.readingEmailItem != null) {
			emailPanel.readingEmailItem.ChangeToNoReading();
		}
		emailPanel.readingEmailItem = this;
		emailPanel.RefreshEmailContent (curEmailData);
	}


}
