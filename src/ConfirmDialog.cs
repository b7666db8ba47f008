using UnityEngine;

/// <summary>
/// A question with yes and no buttons; the caller acts on yes, no only hides it.
/// </summary>
public class ConfirmDialog : DialogBasic
{
    public tk2dTextMesh header;

    public tk2dTextMesh message;

    public tk2dUIItem yesbutton;

    public tk2dUIItem nobutton;

    private void Awake()
    {
        nobutton.OnClick += Hide;
    }

    public static ConfirmDialog CreateConfirmDialog(string header, string text, GameObject prefab)
    {
        ConfirmDialog confirm = DialogCamera.Instance.Place(prefab).GetComponent<ConfirmDialog>();
        confirm.header.text = header;
        confirm.message.text = text;
        return confirm;
    }
}
