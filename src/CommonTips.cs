using System;
using UnityEngine;

/// <summary>
/// The common prompt: a message with one centre button or a left and a right button. A tap reports
/// which button through the callback given to SetTips; the caller closes the prompt.
/// </summary>
public class CommonTips : MonoBehaviour
{
    public UILabel tipsLabel;
    public GameObject centerButton;
    public GameObject leftButton;
    public GameObject rightButton;

    private Action<TpisClickType> clickCallback;

    void Awake()
    {
        UIEventListener.Get(centerButton).onClick = (go) => OnButton(TpisClickType.CENTER_BUTTON);
        UIEventListener.Get(leftButton).onClick = (go) => OnButton(TpisClickType.LEFT_BUTTON);
        UIEventListener.Get(rightButton).onClick = (go) => OnButton(TpisClickType.RIGHT_BUTTON);
    }

    public void SetTips(TipsType type, string tips, Action<TpisClickType> callback)
    {
        tipsLabel.text = tips;
        clickCallback = callback;
        centerButton.SetActive(type == TipsType.SINGLE_BUTTON);
        leftButton.SetActive(type == TipsType.DOUBLE_BUTTON);
        rightButton.SetActive(type == TipsType.DOUBLE_BUTTON);
    }

    public void SetSingleButtonText(string text)
    {
        centerButton.transform.Find("Label").GetComponent<UILabel>().text = text;
    }

    public void SetDoubleButtonText(string leftText, string rightText)
    {
        leftButton.transform.Find("Label").GetComponent<UILabel>().text = leftText;
        rightButton.transform.Find("Label").GetComponent<UILabel>().text = rightText;
    }

    private void OnButton(TpisClickType clickType)
    {
        if (clickCallback != null)
        {
            clickCallback(clickType);
        }
    }
}
