/// <summary>
/// The languages a player can pick in the settings, numbered as UnityEngine.SystemLanguage numbers
/// them (the language ids of the mail); LanguageNone is a mail in no particular language.
/// </summary>
public enum LanguageType
{
    LanguageNone = 0,
    English = 10,
    Japanese = 22,
    Korean = 23,
    Portuguese = 28,
    Russian = 30,
    Spanish = 34,
    ChineseSimplified = 40,
    ChineseTraditional = 41,
}
