using UnityEngine;

/// <summary>
/// Floating one-line tips over the UI, the same tip the lobby shows for a missing name.
/// </summary>
public class TipsManager : Singleton<TipsManager>
{
    private GameObject curTip;
    private string curText;

    /// <summary>
    /// Shows the text at pos under the tips panel; after a second it rises by a tenth of the screen
    /// height and is gone two seconds after it appeared. While the same text is still showing, no
    /// second copy is made unless repeat is set.
    /// </summary>
    public void showTipOnce(string text, Vector3 pos, bool repeat = false)
    {
        if (curTip != null && curText == text && !repeat)
        {
            return;
        }
        GameObject tip = Instantiate(Resources.Load("prefab/Tips/tips1")) as GameObject;
        tip.transform.parent = Singleton<GameValues>.Instance.UITipsPanel.transform;
        tip.transform.localScale = Vector3.one;
        tip.transform.localPosition = pos;
        UILabel label = tip.GetComponent<UILabel>();
        label.text = text;
        UISprite bg = tip.transform.Find("bg").GetComponent<UISprite>();
        bg.width = label.width + 500;

        TweenPosition tweenPos = tip.AddComponent<TweenPosition>();
        tweenPos.from = pos;
        tweenPos.to = pos + new Vector3(0, GameConfigs.height / 10, 0);
        tweenPos.duration = 0.3f;
        tweenPos.delay = 1f;
        tweenPos.PlayForward();
        Destroy(tip, 2f);

        curTip = tip;
        curText = text;
    }
}
