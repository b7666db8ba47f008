/*
 * On start, shows patch notes when a stored version exists and differs from the current client
 * version. It reads keys PATCH_NOTES_<platform>_<version>_1, _2, … until one is missing and skips
 * empty translations. It opens one dialog per note in reverse key order. The current version is
 * always stored at the end, so notes appear once per version change and never on a first run.
 */
using UnityEngine;
using System.Collections.Generic;

public class WhatsNew : MonoBehaviour
{
	void Start ()
    {
        string lastVersion = PlayerPrefs.GetString(PlayerPrefsKeys.LAST_VERSION);
        // CompareTo is not 0 for any difference, so moving to an older version also shows notes.
        if (lastVersion.Length > 0 && SniperArena.client_version.CompareTo(lastVersion) != 0)
        {
            List<string> Patchnotes = new List<string>();
            string Prefix = "PATCH_NOTES_" + NativePlugin.GetPlatformName() + "_" + SniperArena.client_version + "_";
            for (int i = 1; Localization.GetWordUnsafe(Prefix + i) != null; i++)
            {
                string note = Localization.GetTranslationForWordIndex(Prefix + i);
                if (note.Length > 0)
                {
                    Patchnotes.Add(note);
                }
            }
            // After reversing, the dialog for note 1 is created last.
            Patchnotes.Reverse();
            foreach (string note in Patchnotes)
            {
                MessageGirl02Dialog message = DialogCamera.Instance.CreateDailog<MessageGirl02Dialog>("WhatsNewDialog");
                message.SetHeader(string.Empty);
                message.SetMessage(note);
                message.Show();
            }
        }
        PlayerPrefs.SetString(PlayerPrefsKeys.LAST_VERSION, SniperArena.client_version);
        PlayerPrefs.Save();
	}
}
