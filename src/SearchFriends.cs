/*
 * Opens a dialog for looking up a player by numeric id. When the server finds that id, it opens
 * the profile menu for that player.
 */
using UnityEngine;

public class SearchFriends : MonoBehaviour {

	tk2dUIItem button;
	public GameObject prefab;
	FriendsSearchDialog dialog;
	bool pending = false;
	// Use this for initialization
	void Start () {
		button = GetComponent<tk2dUIItem>();
		button.OnClick += HandleOnClick;
	}

	void HandleOnClick ()
	{
		// pending blocks new dialogs and repeat searches while a request waits for its reply.
		if (pending)
		{
			return;
		}

		var go = UnityEngine.Object.Instantiate<GameObject>(prefab);
		go.transform.parent = GameObject.FindGameObjectWithTag("DialogCamera").GetComponent<DialogCamera>().centerPosition;

		go.transform.localPosition = Vector3.zero;
		dialog = go.GetComponent<FriendsSearchDialog>();
		dialog.Show();
		dialog.button.OnClick += () =>
		{
			if(pending) return;
			if(!dialog.CheckEnteredNumber())return;
			pending = true;
			SocketServerLink.Instance.FriendSearch(int.Parse(dialog.UserInput.Text));
			// The handler is cleared first so that replies reach only this search's callback.
			SocketServerLink.Instance.OnFriendSearchOk = null;
			SocketServerLink.Instance.OnFriendSearchOk += (bool b) =>
			{
				pending = false;
				if(b)
				{
					dialog.Hide();
					// The entered id is reused for the profile; it is parsed as a long here, while
					// the search sent it as an int.
					ProfileMenuElement.player = long.Parse(dialog.UserInput.Text);
					MenuNavigator mn = FindObjectOfType(typeof(MenuNavigator)) as MenuNavigator;
					MenuElements el = GameObject.Find("ProfileMenu").GetComponent<MenuElements>();
					mn.SetNextmenu(el);
				}
				else
				{
					dialog.SetError("USER_ID_ERROR_NOT_FOUND");
				}
			};
		};

		dialog.OnDialogOpened += () =>
		{
			// The input field is cleared each time the dialog opens.
			dialog.UserInput.Text = string.Empty;
		};
	}
}
