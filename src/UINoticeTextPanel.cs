using UnityEngine;

/// <summary>
/// A text notice: the notice's content in one label.
/// </summary>
public class UINoticeTextPanel : MonoBehaviour
{
    public UILabel contentLabel;

    public string textContent;
    public int panelId;

    void Start()
    {
        contentLabel.text = textContent;
    }
}
