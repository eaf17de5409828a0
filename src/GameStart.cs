using UnityEngine;

/// <summary>
/// The start, as the boot scene held it: beside GameValues on the UI root, it adds the scene's
/// service objects, starts the player's data (registering or syncing with the server) and opens
/// the lobby.
/// </summary>
public class GameStart : MonoBehaviour
{
    void Awake()
    {
        gameObject.AddComponent<UmengUtils>();
        gameObject.AddComponent<ShareUtils>();
        gameObject.AddComponent<FentaRel>();
        gameObject.AddComponent<GzPayData>();
        // A press anywhere on the screen is a touch: an open tip closes on it.
        UICamera.onPress += OnPress;
    }

    void OnDestroy()
    {
        UICamera.onPress -= OnPress;
    }

    static void OnPress(GameObject go, bool pressed)
    {
        if (pressed) EventDispatcher.instance.InvokeEvent(EventNameList.eEventOnTouch);
    }

    void Start()
    {
        Singleton<HeroSkinManager>.Instance.initData();
        Singleton<UserDataManager>.Instance.OnStart();
        UIManager.CreateUI(UIType.UI_Start);
    }
}
