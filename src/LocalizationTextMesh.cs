using UnityEngine;

/// <summary>
/// Puts the translation of wordIndex into the text mesh beside it, in languageOverride when set.
/// </summary>
[RequireComponent(typeof(tk2dTextMesh))]
public class LocalizationTextMesh : MonoBehaviour
{
    public string wordIndex;

    public string languageOverride;

    private void Start()
    {
        Apply();
    }

    public void setWordIndex(string index)
    {
        wordIndex = index;
        Apply();
    }

    /// <summary>
    /// A mesh with no word keeps its text.
    /// </summary>
    private void Apply()
    {
        if (string.IsNullOrEmpty(wordIndex))
        {
            return;
        }
        string[] word = Localization.GetWord(wordIndex);
        tk2dTextMesh mesh = GetComponent<tk2dTextMesh>();
        mesh.text = string.IsNullOrEmpty(languageOverride) ? Localization.GetTranslationForWord(word) : Localization.GetTranslationForWord(word, languageOverride);
        mesh.Commit();
    }
}
