using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts from Resources/Localization.txt: a header line "KEY", then one column a
/// language; one key a line. A word is a key's line: the key, then its translations.
/// </summary>
public static class Localization
{
    public static string currentLanguage = "en";

    /// <summary>
    /// Raised when the texts change language.
    /// </summary>
    public static event Action OnRefresh;

    private static string[] languages;

    private static Dictionary<string, string[]> words;

    private static Dictionary<string, string[]> Words
    {
        get
        {
            if (words == null)
            {
                words = new Dictionary<string, string[]>();
                string[] lines = Resources.Load<TextAsset>("Localization").text.Split('\n');
                languages = lines[0].TrimEnd('\r').Split('\t');
                for (int i = 1; i < lines.Length; i++)
                {
                    string[] word = lines[i].TrimEnd('\r').Split('\t');
                    if (word[0].Length > 0)
                    {
                        words[word[0]] = word;
                    }
                }
            }
            return words;
        }
    }

    /// <summary>
    /// A missing key logs a warning and translates to the key.
    /// </summary>
    public static string[] GetWord(string key)
    {
        string[] word = GetWordUnsafe(key);
        if (word == null)
        {
            Debug.LogWarning("Localization: no word " + key);
            word = new[] { key };
        }
        return word;
    }

    /// <summary>
    /// Null when the key is missing.
    /// </summary>
    public static string[] GetWordUnsafe(string key)
    {
        string[] word;
        return Words.TryGetValue(key, out word) ? word : null;
    }

    public static string GetTranslationForWord(string[] word)
    {
        return GetTranslationForWord(word, currentLanguage);
    }

    /// <summary>
    /// The word in that language; the key when it has no such column.
    /// </summary>
    public static string GetTranslationForWord(string[] word, string language)
    {
        int column = Array.IndexOf(languages, language);
        return column > 0 && column < word.Length ? word[column] : word[0];
    }

    public static string GetTranslationForWordIndex(string key)
    {
        return GetTranslationForWord(GetWord(key));
    }
}
