using System.Collections;
using UnityEngine;

/// <summary>
/// A picture notice: the notice's content is the address of the picture, loaded into the texture.
/// </summary>
public class UINoticeImgPanel : MonoBehaviour
{
    public UITexture imgTexture;

    public string imgContent;
    public int panelId;

    void Start()
    {
        StartCoroutine(loadImage());
    }

    IEnumerator loadImage()
    {
        WWW www = new WWW(imgContent);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            imgTexture.mainTexture = www.texture;
        }
    }
}
