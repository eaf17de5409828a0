/*
 * Fills one player slot on the result screen with an icon sprite name, player name and kill count;
 * Refresh leaves _meMaker untouched.
 */
using UnityEngine;

public class QualifyingOverPlayerIconComponent : MonoBehaviour
{
    [Tooltip("Icon")]
    [SerializeField]
    private UISprite _icon;
    [Tooltip("自己标记")]
    [SerializeField]
    private UISprite _meMaker;
    [Tooltip("杀敌数")]
    [SerializeField]
    private UILabel _killedNumber;
    [Tooltip("名字")]
    [SerializeField]
    private UILabel _name;

    public void Refresh(string icon, string name, int killedNumber)
    {
        _icon.spriteName = icon;
        _name.text = name;
        _killedNumber.text = killedNumber.ToString();
    }
}
