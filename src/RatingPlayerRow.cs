/*
 * Lays out and drives one row of a player rating list built from tk2d sprites and text meshes.
 * OnEnable subscribes the row's handlers, measures the screen and stretches the border, collider
 * and highlight to it. Setup repeats that sizing, colours the first-place row and, when
 * foundonserver is false, fills the row from the local user's data. Pressing the progress or time
 * control temporarily replaces the nickname text, and releasing it puts back swap_name. OnDisable
 * and OnDestroy remove every handler that OnEnable added.
 */
using UnityEngine;
using System.Globalization;

public class RatingPlayerRow : MonoBehaviour {

	public tk2dTextMesh posemesh;
	public tk2dSprite rankicon;
	public tk2dSprite flagicon;
	public tk2dSprite avatar;
	public tk2dTextMesh nickname;

	public tk2dTextMesh clanname;
	
	public tk2dTextMesh rankpoints;

	public bool isFirstPlace;
	public Color goodcolor;

	public tk2dSlicedSprite border;
	public GameObject fill;

	public int user_id;

	public Button ProfileButton;

	public Transform playerData;
	public float borderX;
	public BoxCollider buttonCol;

	public GameObject BlackBG;

	public GameObject cup;
	public GameObject veteran;
	public tk2dSprite cupIcon;
	public tk2dTextMesh cupValue;
	public tk2dTextMesh contracts;

	public GameObject cost;
	public tk2dSprite costIcon;
	public tk2dTextMesh costValue;
	
	public tk2dSprite statusIсon;
	public tk2dUIItem progress;
	public string averageTime;
	public tk2dUIItem timeBtn;
	public tk2dSlicedSprite progressBar;

	public tk2dUIItem prolongBtn;

	public tk2dSprite pointsIсon;
	public string swap_name;
	public int points_progress;
	public int points_goal;
	public int contract_id;
	public int contract_merc_id;
	public int cup_option;
	public bool is_prolong = false;

	NumberFormatInfo numberFormatInfo;

	public bool foundonserver = true;
	public bool ismyself = false;

	private tk2dCamera guicamera;

	void Start () {
	}

	public void Setup () {
		guicamera = tk2dCamera.Instance;
		// borderX is half the row width: the camera's right screen extent minus a fixed 272
		// margin, doubled below for widths centred on the row. For xMax 640 it is 368, which gives
		// a border 736 wide and a collider 236 wide centred at -250.
		borderX = guicamera.ScreenExtents.xMax - 272;
		if (buttonCol != null) {
			buttonCol.center = new Vector3(-250, buttonCol.center.y, buttonCol.center.z);
			buttonCol.size = new Vector3(borderX * 2 - 500, buttonCol.size.y, buttonCol.size.z);
		}
		border.dimensions = new Vector2(borderX * 2, border.dimensions.y);
		if (isFirstPlace) {
			nickname.color = goodcolor;
			rankpoints.color = goodcolor;
			posemesh.color = goodcolor;
			contracts.color = goodcolor;
		}
		if (!foundonserver)
		{
			posemesh.text = Localization.GetTranslationForWord(Localization.GetWord("RATING_NOTFOUND"));
			// maxChars is raised to the text length before Commit so the translated message is not
			// cut short.
			posemesh.maxChars = posemesh.text.Length;
			posemesh.Commit();
			// With no server entry, the row shows the local user's name, avatar, points, flag and
			// rank image instead.
			nickname.text = SAUser.GetFullName(string.Empty);
			avatar.spriteId = avatar.GetSpriteIdByName(Shop.avatars[SAUser.avatar_id].name);
			rankpoints.text = Rankpoints.Value.ToString();
			flagicon.SetSprite(ServerData.flagInfo[SAUser.flag_id].name);
			rankicon.SetSprite(Title.GetImageName(Rankpoints.Value));
		}
		
		// The highlight applies to the user's own row, or to one whose fill is already active in
		// the hierarchy. Both backgrounds are then stretched to the full row width.
		if (ismyself || fill.activeInHierarchy)
		{
			BlackBG.SetActive(true);
			BlackBG.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(borderX * 2, BlackBG.GetComponent<tk2dSlicedSprite>().dimensions.y);
			fill.SetActive(true);
			fill.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(borderX * 2, fill.GetComponent<tk2dSlicedSprite>().dimensions.y);
		}
	}

	void OnEnable () {
		
		if (prolongBtn != null)
		{
			// A contract that was already prolonged keeps its button hidden whenever the row is
			// enabled again.
			if (is_prolong) {
				prolongBtn.gameObject.SetActive(false);
			}
			prolongBtn.OnClick += OnProlongBtn;
		}

		if (progress != null) {
		
			progress.OnDown += OnProgressDown;
			progress.OnRelease += OnProgressRelease;
		}

		if (timeBtn != null)
		{
			timeBtn.OnDown += OnTimeBtnDown;
			timeBtn.OnRelease += OnTimeBtnRelease;
		}

		// Enabling a row allows profile presses again after OnProfileButton has blocked them.
		MenuRating.canPress = true;
		Localization.OnRefresh += OnRefreshLocalization;

		if (ProfileButton != null)
		{
			ProfileButton.OnPressed += OnProfileButton;
		}

		guicamera = tk2dCamera.Instance;
		borderX = guicamera.ScreenExtents.xMax - 272;
		// The points text sits 65 units inside the right edge, and the player data sits 65 units
		// inside the left edge.
		rankpoints.transform.localPosition = new Vector3(borderX - 65, rankpoints.transform.localPosition.y, rankpoints.transform.localPosition.z);
		playerData.localPosition = new Vector3(-borderX + 65, playerData.localPosition.y, playerData.localPosition.z);

		if (buttonCol != null) {
			buttonCol.center = new Vector3(-250, buttonCol.center.y, buttonCol.center.z);
			buttonCol.size = new Vector3(borderX * 2 - 500, buttonCol.size.y, buttonCol.size.z);
		}
		border.dimensions = new Vector2(borderX * 2, border.dimensions.y);
		if (ismyself || fill.activeInHierarchy)
		{
			BlackBG.SetActive(true);
			BlackBG.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(borderX * 2, BlackBG.GetComponent<tk2dSlicedSprite>().dimensions.y);
			fill.SetActive(true);
			fill.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(borderX * 2, fill.GetComponent<tk2dSlicedSprite>().dimensions.y);
		}
	}

	void OnProgressDown () {
		// The invariant format is read-only, so it is cloned; the copy gets a space group
		// separator and no decimals.
		numberFormatInfo = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
		numberFormatInfo.NumberGroupSeparator = " ";
		numberFormatInfo.NumberDecimalDigits = 0;
		pointsIсon.gameObject.SetActive(true);
		// For example, a progress of 12345 toward a goal of 20000 shows as "12 345/ 20 000".
		nickname.text = points_progress.ToString("n", numberFormatInfo) + "/ " + points_goal.ToString("n", numberFormatInfo);
	}

	void OnProgressRelease () {
		pointsIсon.gameObject.SetActive(false);
		nickname.text = swap_name;
	}

	void OnTimeBtnDown () {
		nickname.text = averageTime;
	}

	void OnTimeBtnRelease () {
		nickname.text = swap_name;
	}

	void OnProlongBtn () {
		MercHireDialog mercDialog = DialogCamera.Instance.CreateDailog<MercHireDialog>();
		// When the dialog completes, the callback runs Prolonged, which hides the button and
		// records is_prolong for later enables.
		mercDialog.SetProlongContract (contract_id, contract_merc_id, cup_option, () => {
			Prolonged();
		});
		mercDialog.Show();
	}

	void Prolonged () {
		prolongBtn.gameObject.SetActive(false);
		is_prolong = true;
	}

	void OnProfileButton()
	{
		// canPress lets only one press open a profile. It is cleared here and set again in
		// OnEnable.
		if (MenuRating.canPress)
		{
			// The target profile is handed over through a static field before switching to the
			// menu object named "ProfileMenu".
			ProfileMenuElement.player = user_id;
			MenuNavigator mn = FindObjectOfType(typeof(MenuNavigator)) as MenuNavigator;
			MenuElements el = GameObject.Find("ProfileMenu").GetComponent<MenuElements>();
			mn.SetNextmenu(el);
			MenuRating.canPress = false;
		}
	}

	/// <summary>
	/// Only the not-found message is translated again here.
	/// </summary>
	public void OnRefreshLocalization () {
		if (!foundonserver)
		{
			posemesh.text = Localization.GetTranslationForWord(Localization.GetWord("RATING_NOTFOUND"));
			posemesh.maxChars = posemesh.text.Length;
			posemesh.Commit();
		}
	}

	/// <summary>
	/// Removes the same handlers that OnEnable added, so each enable/disable cycle leaves no
	/// duplicate subscriptions.
	/// </summary>
	void OnDisable () {
		if (progress != null) {
			progress.OnDown -= OnProgressDown;
			progress.OnRelease -= OnProgressRelease;
		}
		if (timeBtn != null)
		{
			timeBtn.OnDown -= OnTimeBtnDown;
			timeBtn.OnRelease -= OnTimeBtnRelease;
		}
		if (prolongBtn != null)
		{
			prolongBtn.OnClick -= OnProlongBtn;
		}
		Localization.OnRefresh -= OnRefreshLocalization;
		if (ProfileButton != null)
		{
			ProfileButton.OnPressed -= OnProfileButton;
		}
	}

	/// <summary>
	/// Repeats the removals done in OnDisable. Removing a delegate that is not subscribed has no
	/// effect, so running both changes nothing further.
	/// </summary>
	void OnDestroy () {
		if (progress != null) {
			progress.OnDown -= OnProgressDown;
			progress.OnRelease -= OnProgressRelease;
		}
		if (timeBtn != null)
		{
			timeBtn.OnDown -= OnTimeBtnDown;
			timeBtn.OnRelease -= OnTimeBtnRelease;
		}
		if (prolongBtn != null)
		{
			prolongBtn.OnClick -= OnProlongBtn;
		}
		Localization.OnRefresh -= OnRefreshLocalization;
		if (ProfileButton != null)
		{
			ProfileButton.OnPressed -= OnProfileButton;
		}
	}
}
