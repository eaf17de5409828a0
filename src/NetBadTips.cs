/*
 * Shows a localized network error message; its confirm button closes it.
 */
using UnityEngine;

public class NetBadTips : MonoBehaviour
{

    public UILabel Label_Content;
    public UILabel Label_Confirm;
    public UIButton Button_Confirm;

    // Use this for initialization
    void Start()
    {
        // These lookups run in Start, so they replace any values assigned to these public fields
        // beforehand; the child paths must match the prefab.
        Label_Content = gameObject.transform.Find("bg/Label_offline").GetComponent<UILabel>();
        Label_Confirm = gameObject.transform.Find("bg/ok/Label_Confirm").GetComponent<UILabel>();

        Button_Confirm = gameObject.transform.Find("bg/ok").GetComponent<UIButton>();
        UIEventListener.Get(Button_Confirm.gameObject).onClick = _onConformBtnClicked;

        _initLanguage();
    }


    private void _initLanguage()
    {
        Label_Content.GetComponent<UILabel>().text = LanguageManager.Instance.getLanguageByTID("netbad_content");
        Label_Confirm.GetComponent<UILabel>().text = LanguageManager.Instance.getLanguageByTID("button_confirm");
    }


    // Update is called once per frame
    void Update()
    {

    }

    private void _onConformBtnClicked(GameObject obj)
    {
        // Closes by popping UIManager's current top panel rather than by destroying this object
        // directly.
        UIManager.PopUI();
    }


}
