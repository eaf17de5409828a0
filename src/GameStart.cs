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
    }

    void Start()
    {
        Singleton<HeroSkinManager>.Instance.initData();
        Singleton<UserDataManager>.Instance.OnStart();
        UIManager.CreateUI(UIType.UI_Start);
    }
}
