/*
 * Lays out one row of a squad rating list in the same way as player rows. OnEnable subscribes the
 * handlers and sizes the border, collider and highlight from the screen extent. Setup repeats that
 * sizing, colours the first-place row and shows a localized message when foundonserver is false. A
 * press on the row opens the squad menu for squad_id, and OnDisable removes the handlers.
 */
using UnityEngine;

public class RatingSquadRow : MonoBehaviour {

	public tk2dTextMesh squadName;
	public tk2dSprite squadIcon;
	public tk2dTextMesh squadStatus;

	public tk2dTextMesh wins;

	public tk2dTextMesh members;
	public tk2dSprite membersIcon;

	public tk2dTextMesh rank;
	public tk2dSprite rankIcon;

	public bool isFirstPlace;
	public Color goodcolor;


	public tk2dTextMesh posemesh;
	public tk2dSlicedSprite border;
	public GameObject fill;

	public int squad_id;

	public Button SquadButton;

	public Transform squadData;
	public float borderX;
	public BoxCollider buttonCol;

	public GameObject BlackBG;

	public GameObject cup;
	public tk2dSprite cupIcon;
	public tk2dTextMesh cupValue;

	public bool foundonserver = true;
	public bool ismyself = false;

	private tk2dCamera guicamera;

	public void Setup () {
		guicamera = tk2dCamera.Instance;
		// Uses the same half-width as player rows: the right screen extent minus 272. Here the
		// collider spans the whole doubled width with no centre shift.
		borderX = guicamera.ScreenExtents.xMax - 272;
		if (buttonCol != null) {
			buttonCol.size = new Vector3(borderX * 2, buttonCol.size.y, buttonCol.size.z);
		}
		border.dimensions = new Vector2(borderX * 2, border.dimensions.y);
		if (isFirstPlace) {
			squadName.color = goodcolor;
			members.color = goodcolor;
			rank.color = goodcolor;
			posemesh.color = goodcolor;

		}
		if (!foundonserver)
		{
			posemesh.text = Localization.GetTranslationForWord(Localization.GetWord("NOT_IN_SQUAD"));
			// maxChars follows the message length so that Commit shows the message in full.
			posemesh.maxChars = posemesh.text.Length;
			posemesh.Commit();
		}
		
		// The user's own row, or one whose fill is already active, gets both backgrounds stretched
		// to the row width.
		if (ismyself || fill.activeInHierarchy)
		{
			BlackBG.SetActive(true);
			BlackBG.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(borderX * 2, BlackBG.GetComponent<tk2dSlicedSprite>().dimensions.y);
			fill.SetActive(true);
			fill.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(borderX * 2, fill.GetComponent<tk2dSlicedSprite>().dimensions.y);
		}
	}

	void OnEnable () {
		Localization.OnRefresh += OnRefreshLocalization;
		if (SquadButton != null)
		{
			SquadButton.OnPressed += OnSquadButton;
		}

		guicamera = tk2dCamera.Instance;
		borderX = guicamera.ScreenExtents.xMax - 272;
		// The squad data is placed 65 units inside the left edge.
		squadData.localPosition = new Vector3(-borderX + 65, squadData.localPosition.y, squadData.localPosition.z);

		if (buttonCol != null) {
			buttonCol.size = new Vector3(borderX * 2, buttonCol.size.y, buttonCol.size.z);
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

	void OnSquadButton()
	{
		// Checks the shared MenuRating.canPress flag, but leaves it set after navigating.
		if (MenuRating.canPress)
		{
			// The chosen squad is passed through a static field before switching to the object
			// named "SquadMenu".
			MenuSquad.squadID = squad_id;
			MenuNavigator mn = FindObjectOfType(typeof(MenuNavigator)) as MenuNavigator;
			MenuElements el = GameObject.Find("SquadMenu").GetComponent<MenuElements>();
			mn.SetNextmenu(el);
		}
	}

	/// <summary>
	/// Runs on Localization.OnRefresh and translates only the no-squad message again.
	/// </summary>
	public void OnRefreshLocalization () {
		if (!foundonserver)
		{
			posemesh.text = Localization.GetTranslationForWord(Localization.GetWord("NOT_IN_SQUAD"));
			posemesh.maxChars = posemesh.text.Length;
			posemesh.Commit();
		}
	}

	/// <summary>
	/// Handlers are added in OnEnable and removed here, so each enable cycle keeps exactly one
	/// subscription.
	/// </summary>
	void OnDisable () {
		Localization.OnRefresh -= OnRefreshLocalization;
		if (SquadButton != null)
		{
			SquadButton.OnPressed -= OnSquadButton;
		}
	}
}
