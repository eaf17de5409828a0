/// <summary>
/// The names of the events raised through EventDispatcher.
/// </summary>
public class EventNameList
{
    /// <summary>
    /// Each value is the constant's own name, and EventDispatcher keys its listeners by this
    /// string, so a raiser and a listener meet only when both use the same text; raising a name
    /// nobody listens to does nothing.
    /// </summary>
    public const string eEventRefreshHomeGlodAndDiamond = "eEventRefreshHomeGlodAndDiamond";
    public const string eEventRefreshLanguage = "eEventRefreshLanguage";
    public const string eEventNameChanged = "eEventNameChanged";
    public const string eEventUpdateIdUI = "eEventUpdateIdUI";
    public const string eEventUpdateFirstChargeState = "eEventUpdateFirstChargeState";
    public const string eEventUpdateBattleRoyaleState = "eEventUpdateBattleRoyaleState";
    public const string eEventStartGuide = "eEventStartGuide";
    public const string eEventRefreshSkinShopRedDot = "eEventRefreshSkinShopRedDot";
    public const string eEventNewPlayerCardBtnUpdate = "eEventNewPlayerCardBtnUpdate";
    public const string eEventChirsBtn = "eEventChirsBtn";
    public const string eEventChristmasUpdate = "eEventChristmasUpdate";
    public const string eEventWeekendActivityBtnRefresh = "eEventWeekendActivityBtnRefresh";
    public const string eEventActivityEggBtnRefresh = "eEventActivityEggBtnRefresh";
    /// <summary>
    /// Listeners get whatever object InvokeEvent is given, null when none is passed; nothing here
    /// fixes its type, so each listener must cast it as its raiser sent it.
    /// </summary>
    public const string eEventActivityMatchTitleRefresh = "eEventActivityMatchTitleRefresh";
    public const string eEventActivityPanelDiamondAndGoldRefresh = "eEventActivityPanelDiamondAndGoldRefresh";
    public const string eEventActivityScore = "eEventActivityScore";
    public const string eEventGetEggEffectRefresh = "eEventGetEggEffectRefresh";
    public const string eEventRefreshEmailRedot = "eEventRefreshEmailRedot";
    public const string eEventRequestNewEmail = "eEventRequestNewEmail";
    public const string eEventRefreshQualifyingOpenTime = "eEventRefreshQualifyingOpenTime";
    public const string eEventBuyHeroActivities_BuySuccsee = "eEventBuyHeroActivities_BuySuccsee";
    public const string eEventOnTouch = "eEventOnTouch";
    public const string eEventTipsSkill = "eEventTipsSkill";
    public const string eEventTipsDefeat = "eEventTipsDefeat";
    /// <summary>
    /// A handler added twice under one name is still called once per raise; to stop it, the same
    /// delegate must be removed under the same name.
    /// </summary>
    public const string eEventUIWarningEnd = "eEventUIWarningEnd";
}
