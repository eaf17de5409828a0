using Logic;
using UnityEngine;

/// <summary>
/// The current match's controllers: the battle royale's Escape, the mode, the time display, the
/// UI root's controller, and the update page's address.
/// </summary>
public static class GameLogic
{
    public static Escape Escape { get; private set; }
    public static ModeManager ModeManager { get; } = new ModeManager();
    public static UITimeController UITimeController { get; private set; }
    public static string UpdateUrl { get; private set; }

    /// <summary>
    /// The controller on GameValues' UI root, added there the first time it is asked for.
    /// </summary>
    public static UIRootController UIRootController
    {
        get
        {
            GameObject root = GameValues.Instance.UIRoot;
            UIRootController controller = root.GetComponent<UIRootController>();
            if (controller == null) controller = root.AddComponent<UIRootController>();
            return controller;
        }
    }

    public static void SetEscape(Escape escape) { Escape = escape; }
    public static void SetUITimeController(UITimeController controller) { UITimeController = controller; }
    public static void SetUpdateUrl(string url) { UpdateUrl = url; }
}
