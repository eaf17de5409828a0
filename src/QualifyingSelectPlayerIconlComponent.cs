/*
 * Shows one team slot in matchmaking with either the regular or the self sprite and a name label,
 * caching the last values so widgets are touched only when something changed.
 */
using UnityEngine;

public class QualifyingSelectPlayerIconlComponent : MonoBehaviour
{
    private struct CacheData
    {
        public string icon;
        public string name;
        public bool isMe;
    }

    [Tooltip("玩家Icon")]
    [SerializeField]
    private UISprite _icon;

    [Tooltip("自己Icon")]
    [SerializeField]
    private UISprite _isMeIcon;

    [SerializeField]
    [Tooltip("自己标记")]
    private GameObject _isMeMark;

    [SerializeField]
    [Tooltip("玩家名字")]
    private UILabel _name;

    private CacheData _cacheData;

    public void RefreshShow(string icon, string name, bool isMe = false)
    {
        UISprite sprite = isMe ? _isMeIcon : _icon;
        // Visibility toggles only when isMe flips; the cache starts with isMe false and a null
        // icon and name.
        if (_cacheData.isMe != isMe)
        {
            _icon.gameObject.SetActive(!isMe);
            _isMeIcon.gameObject.SetActive(isMe);
        }
        // The sprite name is also rewritten when isMe flips, because the other sprite now carries
        // the icon.
        if (_cacheData.icon != icon || _cacheData.isMe != isMe)
        {
            sprite.spriteName = icon;
        }
        if (_cacheData.name != name)
        {
            _name.text = name;
        }
        _cacheData.icon = icon;
        _cacheData.name = name;
        _cacheData.isMe = isMe;
    }

    private void Start()
    {
    }
}
