using UnityEngine;

/// <summary>
/// The loading overlay. It shows the code of the request it waits on and, once the request has
/// failed, the error code after it ("601", "601-5-3"), so a player can report where it stopped.
/// </summary>
public class LoadingPanelManager : MonoBehaviour
{
    public UILabel codeLabel;

    private string requestType = string.Empty;

    public void setResquestType(string type)
    {
        requestType = type;
        codeLabel.text = type;
    }

    public void setResquestErrorCode(string errorCode)
    {
        codeLabel.text = requestType == string.Empty ? errorCode : requestType + "-" + errorCode;
    }
}
