using UnityEngine;

/// <summary>
/// A message with a header and an OK button. Accepting the agreement dialog stores the agreement.
/// </summary>
public class MessageGirl02Dialog : DialogBasic
{
    public tk2dTextMesh header;

    public tk2dTextMesh message;

    public tk2dUIItem okButton;

    private void Awake()
    {
        okButton.OnClick += OnOk;
    }

    public void SetHeader(string text)
    {
        header.text = text;
        header.Commit();
    }

    public void SetMessage(string text)
    {
        message.text = text;
        message.Commit();
    }

    private void OnOk()
    {
        if (priority == priorityAgreementDialog)
        {
            PlayerPrefs.SetString(PlayerPrefsKeys.AGREEMENT, "1");
            PlayerPrefs.Save();
        }
        Hide();
    }
}
