using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts in the player's language. Resources/CSV/language holds a row a TID and a
/// column a language, tab-separated, its header naming each column as SystemLanguage does, English
/// first. The player's choice is kept in PlayerPrefs; until there is one the device's language is
/// used where the table has it, else English.
/// </summary>
public class LanguageManager : Singleton<LanguageManager>
{
    private const string TABLE_PATH = "CSV/language";
    private const string KEY_LANGUAGE = "LANGUAGE";

    private Dictionary<string, string[]> m_dicTexts;
    private List<SystemLanguage> m_listLanguages;
    private int m_nColumn;

    public SystemLanguage getLanguageType()
    {
        load();
        return m_listLanguages[m_nColumn];
    }

    /// <summary>
    /// A language the table lacks leaves the current one.
    /// </summary>
    public void setLanguageType(SystemLanguage language)
    {
        load();
        int column = m_listLanguages.IndexOf(language);
        if (column < 0)
        {
            return;
        }
        m_nColumn = column;
        PlayerPrefs.SetInt(KEY_LANGUAGE, (int)language);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The text of a TID in the current language; English where that cell is empty, and the TID
    /// itself where the table has no such row.
    /// </summary>
    public string getLanguageByTID(string tid)
    {
        if (string.IsNullOrEmpty(tid))
        {
            return string.Empty;
        }
        load();
        string[] texts;
        if (!m_dicTexts.TryGetValue(tid, out texts))
        {
            Debug.LogWarning("language: no text for " + tid);
            return tid;
        }
        return texts[m_nColumn].Length > 0 ? texts[m_nColumn] : texts[0];
    }

    /// <summary>
    /// For the long texts, which mark their line breaks with a written "\n".
    /// </summary>
    public string getLanguageByTIDWithLine(string tid)
    {
        return getLanguageByTID(tid).Replace("\\n", "\n");
    }

    /// <summary>
    /// Tells the panels that listen for eEventRefreshLanguage to show their texts again.
    /// </summary>
    public void updateUILanguage()
    {
        EventDispatcher.instance.InvokeEvent(EventNameList.eEventRefreshLanguage);
    }

    private void load()
    {
        if (m_dicTexts != null)
        {
            return;
        }
        m_dicTexts = new Dictionary<string, string[]>();
        m_listLanguages = new List<SystemLanguage>();
        TextAsset table = (TextAsset)Resources.Load(TABLE_PATH);
        string[] lines = table.text.Split('\n');
        string[] header = lines[0].TrimEnd('\r').Split('\t');
        for (int i = 1; i < header.Length; i++)
        {
            m_listLanguages.Add((SystemLanguage)Enum.Parse(typeof(SystemLanguage), header[i]));
        }
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].TrimEnd('\r').Split('\t');
            if (cells[0].Length == 0)
            {
                continue;
            }
            string[] texts = new string[m_listLanguages.Count];
            for (int j = 0; j < texts.Length; j++)
            {
                texts[j] = j + 1 < cells.Length ? cells[j + 1] : string.Empty;
            }
            m_dicTexts[cells[0]] = texts;
        }
        SystemLanguage language = (SystemLanguage)PlayerPrefs.GetInt(KEY_LANGUAGE, (int)Application.systemLanguage);
        if (language == SystemLanguage.Chinese)
        {
            language = SystemLanguage.ChineseSimplified;
        }
        m_nColumn = Math.Max(0, m_listLanguages.IndexOf(language));
    }
}
