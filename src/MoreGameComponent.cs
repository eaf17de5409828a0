/*
 * Shows one cross-promotion card and scrolls its labels. On Start it parses JSON from DeviceHelper
 * into innerPushGameData and passes it to Refresh. Refresh keeps that data for OnClick, loads the
 * icon from a local file in a coroutine, and sets the title and subtitle. Each frame, Update moves
 * every label in _lableList upward. When a label reaches _topLimitY it jumps back to _resetPosY,
 * and all scrolling pauses until StopStay runs _stayTime seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 更多游戏组件
/// </summary>
public class MoreGameComponent : MonoBehaviour
{
    /// <summary>
    /// Invoke and CancelInvoke find StopStay by this string, so it must match the method name
    /// exactly.
    /// </summary>
    private const string STOP_STAY_METHOD_NAME = "StopStay";

    /// <summary>
    /// Icon
    /// </summary>
    [SerializeField]
    [Tooltip("Icon")]
    private UITexture _icon;

    /// <summary>
    /// 元素列表
    /// </summary>
    [SerializeField]
    [Tooltip("元素列表")]
    private List<Transform> _lableList;

    /// <summary>
    /// 移动速度
    /// </summary>
    [Tooltip("移动速度")]
    [SerializeField]
    private float _speed;

    /// <summary>
    /// 上边界Y坐标
    /// </summary>
    [SerializeField]
    [Tooltip("上边界Y坐标")]
    private float _topLimitY;

    /// <summary>
    /// 重置Y坐标
    /// </summary>
    [Tooltip("重置Y坐标")]
    [SerializeField]
    private float _resetPosY;

    /// <summary>
    /// 停留时间
    /// </summary>
    [Tooltip("停留时间")]
    [SerializeField]
    private float _stayTime;

    /// <summary>
    /// 标题
    /// </summary>
    [SerializeField]
    [Tooltip("标题")]
    private UILabel _title;

    /// <summary>
    /// 副标题
    /// </summary>
    [SerializeField]
    [Tooltip("副标题")]
    private UILabel _subTitle;

    /// <summary>
    /// 是否停留
    /// </summary>
    private bool isStay = false;

    /// <summary>
    /// 点击数据
    /// </summary>
    private innerPushGameData _innerPushData;
    private IEnumerator _coroutine;

    private void Start()
    {
        Refresh(JsonMapper.ToObject<innerPushGameData>(DeviceHelper.getResultInnerCardData()));
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    public void OnClick()
    {
        // Stays null until Refresh has run, so a click before that sends nothing.
        if (_innerPushData != null)
        {
            DeviceHelper.clickResultInnerCard(_innerPushData.getJsonString());
        }
    }

    public void Refresh(innerPushGameData innerPushGameData_)
    {
        _innerPushData = innerPushGameData_;
        //  Icon
        _coroutine = loadImage(_icon, _innerPushData.icon_image_path);
        StartCoroutine(_coroutine);
        //  标题
        _title.text = _innerPushData.title;
        //  副标题
        _subTitle.text = _innerPushData.subtitle;
    }

    private void Update()
    {
        if (isStay)
        {
            return;
        }
        // Example: with _speed 50 and a 0.02 s frame, each label moves up 1 unit this frame.
        var delta = Time.deltaTime * _speed;
        foreach (var value in _lableList)
        {
            value.Translate(0, delta, 0);
            // The loop goes on after a wrap, so labels after this one still move this frame even
            // though isStay is now set.
            if (value.localPosition.y >= _topLimitY)
            {
                var pos = value.localPosition;
                pos.y = _resetPosY;
                value.localPosition = pos;
                // Clears any pending StopStay, so when several labels wrap close together the
                // pause restarts from the latest wrap instead of ending early.
                CancelInvoke(STOP_STAY_METHOD_NAME);
                isStay = true;
                Invoke(STOP_STAY_METHOD_NAME, _stayTime);
            }
        }
    }

    private void StopStay()
    {
        isStay = false;
    }

    private IEnumerator loadImage(UITexture ui_texture, string imagePath)
    {
        var www = new WWW("file://" + imagePath);
        yield return www;
        // If the load fails, the texture is left unchanged, so the icon keeps whatever it showed
        // before.
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            ui_texture.mainTexture = www.texture;
        }
    }
}
