/*
 * Asks the user to confirm a progress reset in a localized dialog. When the dialog's yes button is
 * clicked, it hides the dialog and asks the socket server to reset progress.
 */
using UnityEngine;

public class ResetProgressButton : MonoBehaviour {

	public GameObject confirmDialogPrefab;

	ConfirmDialog confirmDialog;
	// Use this for initialization
	void Start () {
		GetComponent<tk2dUIItem>().OnClick += OnClick;
	}

	/// <summary>
	/// Each click builds a new dialog and overwrites the stored reference.
	/// </summary>
	void OnClick () {
		confirmDialog = ConfirmDialog.CreateConfirmDialog(Localization.GetTranslationForWord(Localization.GetWord("CONFIRM_DIALOG_HEADER")),
				Localization.GetTranslationForWord(Localization.GetWord("CONFIRM_RESET_PROGRESS")),
				confirmDialogPrefab);
		confirmDialog.yesbutton.OnClick += OnConfirmDialog;
		confirmDialog.Show();	
	}

	
	void OnConfirmDialog()
	{
		if (confirmDialog != null)
		{
			confirmDialog.Hide();
		}
		SocketServerLink.Instance.ResetProgress();
	}
}
