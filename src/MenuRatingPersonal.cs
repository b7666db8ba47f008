/*
 * Builds and refreshes a scrollable leaderboard panel for one configured pairing of area and type:
 * players, friends, flag cups, squads, squad search, mercenary leagues or mercenary contracts.
 * Start subscribes one handler to the matching SocketServerLink event, and OnDestroy removes
 * exactly those subscriptions. After each enable, Update calls On, which either reuses rows
 * fetched within the last minute or clears them and starts a coroutine that sends the matching
 * request after half a second. When the event fires, the handler creates one prefab row per entry,
 * sets the scroll length and clears inprocess. While the user's own entry is among the rows,
 * Update toggles a pinned copy of it depending on where that row has scrolled.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;
using UnityEngine;

public class MenuRatingPersonal : MonoBehaviour
{
	/// <summary>
	/// Selects which leaderboard this panel shows. Start only wires certain pairings with Type:
	/// flag only under personal, find and findOpen only under squad, and the merc areas only under
	/// mercenary. Any other pairing subscribes nothing and never receives rows.
	/// </summary>
	public enum Areas
	{
		week,
		alltime,
		league,
		region,
		flag,
		find,
		weekRoyal,
		tournament,
		mercLeague1,
		mercLeague2,
		mercLeague3,
		mercLeague4,
		mercTop100,
		myMercs,
		contracts,
		findOpen,
	}

	/// <summary>
	/// Selects the audience of the leaderboard. Together with area it picks the event subscribed in
	/// Start and the request sent in GetRating.
	/// </summary>
	public enum Type
	{
		personal,
		friends,
		squad,
		mercenary,
	}

	public Areas area;

	public Type type;

	/// <summary>
	/// Shown while a request is pending and hidden by every handler once rows are built; contentgo
	/// is always toggled opposite to it.
	/// </summary>
	public GameObject loadinggo;

	public GameObject contentgo;

	/// <summary>
	/// Its contentContainer is the parent of every instantiated row, and Reset destroys all of its
	/// children.
	/// </summary>
	public tk2dUIScrollableArea scroll;

	/// <summary>
	/// Rotation speed of spiner in degrees per second, applied each frame in Update.
	/// </summary>
	public float angle;

	public Transform spiner;

	public GameObject ratingrowprefab;

	public GameObject cupratingrowprefab;

	public GameObject squadratingrowprefab;

	/// <summary>
	/// Pinned rows that repeat the user's own entry: myrating for player and mercenary lists,
	/// myratingcup for flag, myratingsquad for squads. Update shows at most one of them, chosen by
	/// type and area.
	/// </summary>
	public RatingPlayerRow myrating;

	public RatingCupRow myratingcup;

	public RatingSquadRow myratingsquad;

	/// <summary>
	/// The user's own entry found in the last response, one field per row kind. Each is set only by
	/// the first match, because handlers test for null before assigning. Update toggles the pinned
	/// row only while one of these and myrowinlistgo are non-null.
	/// </summary>
	private ISFSObject myrateobj;

	private CupRating myratecupobj;

	private Squad myratesquadobj;

	/// <summary>
	/// The list row holding the user's own entry. Update reads its world y position to decide
	/// whether the pinned copy is needed.
	/// </summary>
	private GameObject myrowinlistgo;

	/// <summary>
	/// True from the moment a fetch coroutine starts until a handler finishes or the panel is
	/// disabled. While it is true, GetRating and CupGetRatings skip sending a second request.
	/// </summary>
	private bool inprocess;

	private tk2dCamera guicamera;

	public tk2dSlicedSprite lineTop;

	public tk2dUIMask mask;

	public tk2dUITextInput searchtext;

	public tk2dUIItem searchbtn;

	public tk2dTextMesh cupOneText;

	public tk2dTextMesh cupOneEliteText;

	public tk2dTextMesh topSniperText;

	public tk2dTextMesh cupThreeText;

	public tk2dTextMesh cupTwoText;

	public tk2dTextMesh cupTwoEliteText;

	public tk2dTextMesh cupFourText;

	/// <summary>
	/// False after every enable, which makes the next Update call On. It is also cleared in Update
	/// when the friends list changes.
	/// </summary>
	private bool on;

	/// <summary>
	/// Unix time in milliseconds of the last fetch started by On. It gives content a 60 second
	/// reuse window, and 0 forces the next On to refetch.
	/// </summary>
	private long lastTimeOn;

	/// <summary>
	/// Alpha 0.2 tint applied to cup icons whose count is positive.
	/// </summary>
	private Color colorTransparency = new Color(1f, 1f, 1f, 0.2f);

	// Use this for initialization
	private void Start()
	{
		// Stretches the top line to twice the distance from a 272 unit offset to the right screen
		// edge. For example, an xMax of 1024 gives a width of (1024 - 272) * 2 = 1504.
		guicamera = tk2dCamera.Instance;
		float lineWidth = (guicamera.ScreenExtents.xMax - 272f) * 2f;
		lineTop.dimensions = new Vector2(lineWidth, lineTop.dimensions.y);
		// Exactly one handler is subscribed per panel. Each += here has a matching -= in
		// OnDestroy, so that the SocketServerLink singleton keeps no reference to a destroyed
		// panel.
		if (type == Type.personal)
		{
			switch (area)
			{
				case Areas.week:
					SocketServerLink.Instance.OnGetWeekRatings += OnGetRatings;
					break;
				case Areas.alltime:
					SocketServerLink.Instance.OnGetAllTimeRatings += OnGetRatings;
					break;
				case Areas.league:
					SocketServerLink.Instance.OnGetLeagueRatings += OnGetRatings;
					break;
				case Areas.region:
					SocketServerLink.Instance.OnGetRegionRatings += OnGetRatings;
					break;
				case Areas.flag:
					SocketServerLink.Instance.OnGetCupRatings += OnCupGetRatings;
					break;
				case Areas.weekRoyal:
					SocketServerLink.Instance.OnGetChampionRatings += OnGetRatings;
					break;
			}
		}
		if (type == Type.friends)
		{
			switch (area)
			{
				case Areas.week:
					SocketServerLink.Instance.OnGetFriendsWeekRatings += OnGetRatings;
					break;
				case Areas.alltime:
					SocketServerLink.Instance.OnGetFriendsAllTimeRatings += OnGetRatings;
					break;
			}
		}
		if (type == Type.squad)
		{
			switch (area)
			{
				case Areas.week:
					SocketServerLink.Instance.OnSquadRatingsWeek += OnGetRatingsSquad;
					break;
				case Areas.alltime:
					SocketServerLink.Instance.OnSquadRatingsAllTime += OnGetRatingsSquad;
					break;
				case Areas.find:
					// find and findOpen panels share the OnSquadSearchOk event. OnSquadSearch
					// therefore returns early on an inactive panel, so only the visible one builds
					// rows.
					SocketServerLink.Instance.OnSquadSearchOk += OnSquadSearch;
					break;
				case Areas.findOpen:
					SocketServerLink.Instance.OnSquadSearchOk += OnSquadSearch;
					break;
				case Areas.weekRoyal:
					SocketServerLink.Instance.OnSquadRatingsChampion += OnGetRatingsSquad;
					break;
				case Areas.tournament:
					SocketServerLink.Instance.OnSquadRatingsTournament += OnGetRatingsSquad;
					break;
			}
		}
		if (type == Type.mercenary)
		{
			switch (area)
			{
				case Areas.mercLeague1:
					// All five league areas share OnGetMercRatings. OnGetMercenaryRatings ignores
					// the event on inactive panels, so only the visible league fills.
					SocketServerLink.Instance.OnGetMercRatings += OnGetMercenaryRatings;
					break;
				case Areas.mercLeague2:
					SocketServerLink.Instance.OnGetMercRatings += OnGetMercenaryRatings;
					break;
				case Areas.mercLeague3:
					SocketServerLink.Instance.OnGetMercRatings += OnGetMercenaryRatings;
					break;
				case Areas.mercLeague4:
					SocketServerLink.Instance.OnGetMercRatings += OnGetMercenaryRatings;
					break;
				case Areas.mercTop100:
					SocketServerLink.Instance.OnGetMercRatings += OnGetMercenaryRatings;
					break;
				case Areas.myMercs:
					SocketServerLink.Instance.OnGetMyMercs += OnGetMercenaryContracts;
					break;
				case Areas.contracts:
					SocketServerLink.Instance.OnGetMercsContracts += OnGetMercenaryContracts;
					break;	
			}
		}
		// Only the find panel reacts to the search button. findOpen issues its search through the
		// normal On/GetRating path.
		if (type == Type.squad && area == Areas.find)
		{
			searchbtn.OnClick += OnClickSearch;
		}
	}

	/// <summary>
	/// Clears current rows and runs a new search with the current searchtext. If inprocess is still
	/// set from an unfinished request, GetRating does nothing and the panel stays on the loading
	/// view.
	/// </summary>
	public void OnClickSearch()
	{
		Reset();
		StartCoroutine("GetRating");
	}

	/// <summary>
	/// Destroys every row under the scroll container and forgets the own-entry references, so
	/// Update stops toggling pinned rows until a new response arrives. It then switches back to the
	/// loading view.
	/// </summary>
	public void Reset()
	{
		List<GameObject> list = new List<GameObject>();
		foreach (Transform item in scroll.contentContainer.transform)
		{
			list.Add(item.gameObject);
		}
		list.ForEach(delegate (GameObject child)
		{
			Destroy(child);
		});
		myrateobj = null;
		myratecupobj = null;
		myratesquadobj = null;
		myrowinlistgo = null;
		loadinggo.SetActive(true);
		contentgo.SetActive(false);
	}

	/// <summary>
	/// Builds squad leaderboard rows from a server list in list order. Position text is the 1-based
	/// index, so the third squad (i = 2) shows "3" and sits at y = -220. The first entry whose id
	/// equals the user's squad id is also copied into the pinned myratingsquad row.
	/// </summary>
	private void OnGetRatingsSquad(List<Squad> squads)
	{
		loadinggo.SetActive(false);
		contentgo.SetActive(true);
		for (int i = 0; i < squads.Count; i++)
		{
			Squad squad = squads[i];
			GameObject rowgo = Instantiate(squadratingrowprefab);
			rowgo.transform.parent = scroll.contentContainer.transform;
			rowgo.transform.localPosition = new Vector3(0f, -i * 110, 0f);
			RatingSquadRow ratingSquadRow = rowgo.GetComponent<RatingSquadRow>();
			ratingSquadRow.posemesh.text = (i + 1).ToString();
			ratingSquadRow.squadName.text = squads[i].name;
			ratingSquadRow.squadIcon.spriteId = ratingSquadRow.squadIcon.GetSpriteIdByName(Shop.emblems[squads[i].emblem_id].name);
			bool isTournament = false;
			if (area == Areas.tournament)
			{
				isTournament = true;
				ratingSquadRow.cupIcon.SetSprite("Cup_4");
				ratingSquadRow.membersIcon.SetSprite("CrossedSwords");
				ratingSquadRow.rankIcon.SetSprite("star_mmr");
				ratingSquadRow.rankIcon.scale = new Vector3(0.85f, 0.85f, 1f);
				myratingsquad.membersIcon.SetSprite("CrossedSwords");
				myratingsquad.rankIcon.SetSprite("star_mmr");
				myratingsquad.rankIcon.scale = new Vector3(0.85f, 0.85f, 1f);
			}
			int cupCount = isTournament ? squad.cup_4 : squad.cup_2;
			// A cup badge appears for any non-zero count and shows its absolute value; only
			// positive counts dim the icon. For example, -3 shows "x3" at full opacity and 2 shows
			// "x2" at alpha 0.2.
			if (cupCount != 0)
			{
				ratingSquadRow.cup.gameObject.SetActive(true);
				ratingSquadRow.cupValue.text = "x" + Mathf.Abs(cupCount);
				if (cupCount > 0)
				{
					ratingSquadRow.cupIcon.color = colorTransparency;
				}
			}
			ratingSquadRow.wins.text = squads[i].wins.ToString();
			ratingSquadRow.members.text = squads[i].members.Count + "/" + squads[i].max_members;
			ratingSquadRow.rank.text = squads[i].rankpoints.ToString();
			ratingSquadRow.squad_id = squads[i].id;
			if (i == 0)
			{
				ratingSquadRow.isFirstPlace = true;
			}
			// The pinned squad row is only shown when the user belongs to a squad; this runs on
			// every iteration.
			myratingsquad.gameObject.SetActive(SAUser.squad != null);
			if (SAUser.squad != null && squads[i].id == SAUser.squad.id && myratesquadobj == null)
			{
				myrowinlistgo = rowgo;
				myratesquadobj = squad;
				myratingsquad.posemesh.text = (i + 1).ToString();
				myratingsquad.squadName.text = squads[i].name;
				myratingsquad.squadIcon.spriteId = ratingSquadRow.squadIcon.GetSpriteIdByName(Shop.emblems[squads[i].emblem_id].name);
				if (cupCount != 0)
				{
					myratingsquad.cup.gameObject.SetActive(true);
					myratingsquad.cupValue.text = "x" + Mathf.Abs(cupCount);
					if (cupCount > 0)
					{
						myratingsquad.cupIcon.color = colorTransparency;
					}
				}
				myratingsquad.wins.text = squads[i].wins.ToString();
				myratingsquad.members.text = squads[i].members.Count + "/" + squads[i].max_members;
				myratingsquad.rank.text = squads[i].rankpoints.ToString();
				ratingSquadRow.ismyself = true;
			}
			// The row at index 100 is destroyed. The last row is also destroyed when the user's
			// squad was found anywhere in the list.
			if (i == 100 || (i == squads.Count - 1 && myratesquadobj != null))
			{
				Destroy(rowgo);
			}
			if (ratingSquadRow != null)
			{
				ratingSquadRow.Setup();
			}
		}
		// Content length is measured after all rows are parented, plus a fixed 112.2 margin.
		scroll.ContentLength = scroll.MeasureContentLength() + 112.2f;
		// If the user's squad is absent from the list, the pinned row is set up as not found with
		// position "0". It is hidden outright for week when the squad's cup_2 is non-zero, for
		// weekRoyal when cup_2 is zero, and for tournament when cup_4 is zero.
		if (myratesquadobj == null)
		{
			myratingsquad.foundonserver = false;
			myratingsquad.Setup();
			myratingsquad.posemesh.text = "0";
			if (SAUser.squad != null && ((area == Areas.week && SAUser.squad.cup_2 != 0) || (area == Areas.weekRoyal && SAUser.squad.cup_2 == 0) || (area == Areas.tournament && SAUser.squad.cup_4 == 0)))
			{
				myratingsquad.gameObject.SetActive(false);
			}
		}
		// Each squad area writes its server-side cup count into its own label.
		if (type == Type.squad && area == Areas.week)
		{
			cupTwoText.text = ServerData.CUP_2_COUNT.ToString();
		}
		if (type == Type.squad && area == Areas.weekRoyal)
		{
			cupTwoEliteText.text = ServerData.CUP_2_ELITE_COUNT.ToString();
		}
		if (type == Type.squad && area == Areas.tournament)
		{
			cupFourText.text = ServerData.CUP_4_COUNT.ToString();
		}
		// Releases the guard so a later On or search can send a new request.
		inprocess = false;
	}

	/// <summary>
	/// Builds squad search results. The layout is the same as OnGetRatingsSquad, but rows also get
	/// a status label, only cup_2 is counted, and the pinned own-squad row is always hidden.
	/// </summary>
	private void OnSquadSearch(List<Squad> squads)
	{
		// Returns early on inactive panels because find and findOpen both subscribe to the same
		// event.
		if (!gameObject.active)
		{
			return;
		}
		loadinggo.SetActive(false);
		contentgo.SetActive(true);
		for (int i = 0; i < squads.Count; i++)
		{
			Squad squad = squads[i];
			GameObject rowgo = Instantiate(squadratingrowprefab);
			rowgo.transform.parent = scroll.contentContainer.transform;
			rowgo.transform.localPosition = new Vector3(0f, -i * 110, 0f);
			RatingSquadRow ratingSquadRow = rowgo.GetComponent<RatingSquadRow>();
			ratingSquadRow.posemesh.text = (i + 1).ToString();
			ratingSquadRow.squadName.text = squads[i].name;
			// The status label is visible only when status equals 1, but its text is filled for
			// every squad.
			ratingSquadRow.squadStatus.gameObject.SetActive(squads[i].status == 1);
			ratingSquadRow.squadStatus.text = Localization.GetTranslationForWord(Localization.GetWord(squads[i].GetStatusText()));
			ratingSquadRow.squadIcon.spriteId = ratingSquadRow.squadIcon.GetSpriteIdByName(Shop.emblems[squads[i].emblem_id].name);
			int cupCount = squad.cup_2;
			if (cupCount != 0)
			{
				ratingSquadRow.cup.gameObject.SetActive(true);
				ratingSquadRow.cupValue.text = "x" + Mathf.Abs(cupCount);
				if (cupCount > 0)
				{
					ratingSquadRow.cupIcon.color = colorTransparency;
				}
			}
			ratingSquadRow.wins.text = squads[i].wins.ToString();
			ratingSquadRow.members.text = squads[i].members.Count + "/" + squads[i].max_members;
			ratingSquadRow.rank.text = squads[i].rankpoints.ToString();
			ratingSquadRow.squad_id = squads[i].id;
			if (i == 0)
			{
				ratingSquadRow.isFirstPlace = true;
			}
			myratingsquad.gameObject.SetActive(false);
			if (ratingSquadRow != null)
			{
				ratingSquadRow.Setup();
			}
		}
		scroll.ContentLength = scroll.MeasureContentLength() + 112.2f;
		inprocess = false;
	}

	/// <summary>
	/// Builds flag cup rows, one per CupRating, labelled with the flag's sprite and its localized,
	/// upper-cased name. The row whose flag_id equals the user's flag_id is mirrored into
	/// myratingcup.
	/// </summary>
	private void OnCupGetRatings(List<CupRating> listCupRating)
	{
		loadinggo.SetActive(false);
		contentgo.SetActive(true);
		for (int i = 0; i < listCupRating.Count; i++)
		{
			CupRating cupRating = listCupRating[i];
			int flagId = cupRating.flag_id;
			GameObject rowgo = Instantiate(cupratingrowprefab);
			rowgo.transform.parent = scroll.contentContainer.transform;
			rowgo.transform.localPosition = new Vector3(0f, -i * 110, 0f);
			RatingCupRow ratingCupRow = rowgo.GetComponent<RatingCupRow>();
			ratingCupRow.posemesh.text = (i + 1).ToString();
			ratingCupRow.flagicon.SetSprite(ServerData.flagInfo[flagId].name);
			ratingCupRow.flagname.text = Localization.GetTranslationForWord(Localization.GetWord(ServerData.flagInfo[flagId].name)).ToUpper();
			int[] cups = cupRating.cups;
			// Only the first two entries of cups are shown, and each only when positive. A shorter
			// array simply leaves the missing badges hidden.
			if (cups.Length > 0 && cups[0] > 0)
			{
				ratingCupRow.cup1.gameObject.SetActive(true);
				ratingCupRow.cup1Value.text = "x" + Mathf.Abs(cups[0]);
			}
			if (cups.Length > 1 && cups[1] > 0)
			{
				ratingCupRow.cup2.gameObject.SetActive(true);
				ratingCupRow.cup2Value.text = "x" + Mathf.Abs(cups[1]);
			}
			ratingCupRow.rankpoints.text = cupRating.rankpoints.ToString();
			if (i == 0)
			{
				ratingCupRow.isFirstPlace = true;
			}
			if (flagId == SAUser.flag_id && myratecupobj == null)
			{
				myrowinlistgo = rowgo;
				myratecupobj = cupRating;
				myratingcup.posemesh.text = (i + 1).ToString();
				myratingcup.flagicon.SetSprite(ServerData.flagInfo[flagId].name);
				myratingcup.flagname.text = Localization.GetTranslationForWord(Localization.GetWord(ServerData.flagInfo[flagId].name)).ToUpper();
				if (cups.Length > 0 && cups[0] > 0)
				{
					myratingcup.cup1.gameObject.SetActive(true);
					myratingcup.cup1Value.text = "x" + Mathf.Abs(cups[0]);
				}
				if (cups.Length > 1 && cups[1] > 0)
				{
					myratingcup.cup2.gameObject.SetActive(true);
					myratingcup.cup2Value.text = "x" + Mathf.Abs(cups[1]);
				}
				myratingcup.rankpoints.text = cupRating.rankpoints.ToString();
				ratingCupRow.ismyself = true;
			}
			if (ratingCupRow != null)
			{
				ratingCupRow.Setup();
			}
		}
		scroll.ContentLength = scroll.MeasureContentLength() + 112.2f;
		// When the user's flag is absent, the pinned cup row is only marked as not found; it is
		// not hidden here.
		if (myratecupobj == null)
		{
			myratingcup.foundonserver = false;
			myratingcup.Setup();
		}
		inprocess = false;
	}

	/// <summary>
	/// Builds personal or friends rows from an SFS array. The position text comes from the entry's
	/// own position field, not from the loop index. A non-empty squad name is prefixed in brackets,
	/// for example "[WOLVES] NICK". The entry whose userdbid matches the user is mirrored into the
	/// pinned myrating row.
	/// </summary>
	private void OnGetRatings(ISFSArray ratingarray)
	{
		myrateobj = null;
		loadinggo.SetActive(false);
		contentgo.SetActive(true);
		for (int i = 0; i < ratingarray.Size(); i++)
		{
			ISFSObject entry = ratingarray.GetSFSObject(i);
			GameObject rowgo = Instantiate(ratingrowprefab);
			rowgo.transform.parent = scroll.contentContainer.transform;
			rowgo.transform.localPosition = new Vector3(0f, -i * 110, 0f);
			RatingPlayerRow ratingPlayerRow = rowgo.GetComponent<RatingPlayerRow>();
			ratingPlayerRow.posemesh.text = entry.GetInt("position").ToString();
			ratingPlayerRow.rankicon.SetSprite(Title.GetImageName(entry.GetLongOrInt("rpi", "rankpointsforimage")));
			ratingPlayerRow.flagicon.SetSprite(ServerData.flagInfo[entry.GetInt("flag")].name);
			ratingPlayerRow.nickname.text = entry.GetUtfString("nickname").ToUpper();
			string squadName = entry.GetUtfString("squad_name").ToUpper();
			if (squadName != string.Empty)
			{
				ratingPlayerRow.nickname.text = "[" + squadName + "] " + ratingPlayerRow.nickname.text;
			}
			int avatarId = entry.GetInt("avatar_id");
			ratingPlayerRow.avatar.spriteId = ratingPlayerRow.avatar.GetSpriteIdByName(Shop.avatars[avatarId].name);
			ratingPlayerRow.rankicon.SetSprite(Title.GetImageName(entry.GetLongOrInt("rpi", "rankpointsforimage")));
			int cupOne = entry.GetInt("cup_1");
			int cupThree = entry.GetInt("cup_3");
			bool isVeteran = entry.GetBool("veteran");
			// A cup badge appears when cup_1 is non-zero or cup_3 is negative. A negative cup_3
			// replaces the count with the Cup_3 sprite; otherwise the badge shows |cup_1|, dimmed
			// when positive.
			if (cupOne != 0 || cupThree < 0)
			{
				ratingPlayerRow.cup.gameObject.SetActive(true);
				ratingPlayerRow.veteran.gameObject.SetActive(isVeteran);
				if (entry.GetUtfString("nickname") == "SAMPLEHERO" && cupThree != 0)
				{
					ratingPlayerRow.cupIcon.SetSprite("Cup_3_1");
					ratingPlayerRow.cupValue.gameObject.SetActive(false);
				}
				else if (cupThree < 0)
				{
					ratingPlayerRow.cupIcon.SetSprite("Cup_3");
					ratingPlayerRow.cupValue.gameObject.SetActive(false);
				}
				else
				{
					ratingPlayerRow.cupValue.text = "x" + Mathf.Abs(cupOne);
					if (cupOne > 0)
					{
						ratingPlayerRow.cupIcon.color = colorTransparency;
					}
				}
			}
			ratingPlayerRow.rankpoints.text = entry.GetLongOrInt("rp", "rankpoints").ToString();
			if (i == 0)
			{
				ratingPlayerRow.isFirstPlace = true;
			}
			ratingPlayerRow.user_id = (int) entry.GetLong("userdbid");
			if (entry.GetLong("userdbid") == SAUser.USER_DB_ID && myrateobj == null)
			{
				myrowinlistgo = rowgo;
				myrateobj = entry;
				myrating.posemesh.text = entry.GetInt("position").ToString();
				myrating.rankicon.SetSprite(Title.GetImageName(entry.GetLongOrInt("rpi", "rankpointsforimage")));
				myrating.avatar.spriteId = myrating.avatar.GetSpriteIdByName(Shop.avatars[avatarId].name);
				myrating.flagicon.SetSprite(ServerData.flagInfo[entry.GetInt("flag")].name);
				myrating.nickname.text = entry.GetUtfString("nickname").ToUpper();
				if (squadName != string.Empty)
				{
					myrating.nickname.text = "[" + squadName + "] " + myrating.nickname.text;
				}
				myrating.rankpoints.text = entry.GetLongOrInt("rp", "rankpoints").ToString();
				if ((cupOne != 0 || cupThree < 0) && myrating.cup != null)
				{
					myrating.cup.gameObject.SetActive(true);
					myrating.veteran.gameObject.SetActive(isVeteran);
					if (ratingPlayerRow.user_id == 112908)
					{
						myrating.cupIcon.SetSprite("Cup_3_1");
						myrating.cupValue.gameObject.SetActive(false);
					}
					else if (cupThree < 0)
					{
						myrating.cupIcon.SetSprite("Cup_3");
						myrating.cupValue.gameObject.SetActive(false);
					}
					else
					{
						myrating.cupValue.text = "x" + Mathf.Abs(cupOne);
						if (cupOne > 0)
						{
							myrating.cupIcon.color = colorTransparency;
						}
					}
				}
				ratingPlayerRow.ismyself = true;
			}
			// The row at index 100 and the final row of the array are destroyed after being set
			// up.
			if (i == 100 || i == ratingarray.Size() - 1)
			{
				Destroy(rowgo);
			}
			if (ratingPlayerRow != null)
			{
				ratingPlayerRow.Setup();
			}
		}
		scroll.ContentLength = scroll.MeasureContentLength() + 112.2f;
		// If the user is not in the list, the pinned row shows position "0" and rank points "0".
		// For personal lists it is hidden in week when SAUser.cups[0] is non-zero, and in
		// weekRoyal when it is zero.
		if (myrateobj == null)
		{
			myrating.foundonserver = false;
			myrating.Setup();
			myrating.posemesh.text = "0";
			myrating.rankpoints.text = "0";
			if ((type == Type.personal && area == Areas.week && SAUser.cups[0] != 0) || (type == Type.personal && area == Areas.weekRoyal && SAUser.cups[0] == 0))
			{
				myrating.gameObject.SetActive(false);
			}
		}
		if (type == Type.personal && area == Areas.week)
		{
			cupOneText.text = ServerData.CUP_1_COUNT.ToString();
		}
		// weekRoyal shows the regular or the elite cup_3 count depending on whether SAUser.cups[2]
		// is zero.
		if (type == Type.personal && area == Areas.weekRoyal)
		{
			if (SAUser.cups[2] == 0)
			{
				cupThreeText.text = ServerData.CUP_3_COUNT.ToString();
			}
			else
			{
				cupThreeText.text = ServerData.CUP_3_ELITE_COUNT.ToString();
			}
			cupOneEliteText.text = ServerData.CUP_1_ELITE_COUNT.ToString();
		}
		inprocess = false;
	}

	/// <summary>
	/// Builds mercenary league rows. Positions come from the loop index, and the rankpoints field
	/// is reused to show average contract time. Rows of inactive mercenaries get a faded nickname.
	/// </summary>
	private void OnGetMercenaryRatings(ISFSArray ratingarray)
	{
		// Returns early on inactive panels because every league area shares OnGetMercRatings.
		if (!gameObject.active)
		{
			return;
		}
		myrateobj = null;
		loadinggo.SetActive(false);
		contentgo.SetActive(true);
		for (int i = 0; i < ratingarray.Size(); i++)
		{
			ISFSObject entry = ratingarray.GetSFSObject(i);
			GameObject rowgo = Instantiate(ratingrowprefab);
			rowgo.transform.parent = scroll.contentContainer.transform;
			rowgo.transform.localPosition = new Vector3(0f, -i * 110, 0f);
			RatingPlayerRow ratingPlayerRow = rowgo.GetComponent<RatingPlayerRow>();
			int position = i + 1;
			ratingPlayerRow.posemesh.text = position.ToString();
			ratingPlayerRow.rankicon.SetSprite(Title.GetImageName(entry.GetLongOrInt("rp", "rankpoints")));
			ratingPlayerRow.flagicon.SetSprite(ServerData.flagInfo[entry.GetInt("flag_id")].name);
			ratingPlayerRow.nickname.text = entry.GetUtfString("name").ToUpper();
			string squadName = entry.GetUtfString("squad_name").ToUpper();
			if (squadName != string.Empty)
			{
				ratingPlayerRow.nickname.text = "[" + squadName + "] " + ratingPlayerRow.nickname.text;
			}
			int avatarId = entry.GetInt("avatar_id");
			ratingPlayerRow.avatar.spriteId = ratingPlayerRow.avatar.GetSpriteIdByName(Shop.avatars[avatarId].name);
			ratingPlayerRow.contracts.gameObject.SetActive(true);
			ratingPlayerRow.contracts.text = entry.GetInt("contracts_completed") + "/" + entry.GetInt("contracts_taken");
			int days;
			int hours;
			int minutes;
			// The average is contracts_time divided by contracts_taken, split into days, hours and
			// minutes. For example, 1530 gives 1 day, 1 hour and 30 minutes; with a non-zero day
			// count only days and hours are shown, giving "1 day 1 hour". With no completed
			// contracts the text is "---".
			if (entry.GetInt("contracts_completed") != 0)
			{
				int averageMinutes = entry.GetInt("contracts_time") / entry.GetInt("contracts_taken");
				days = averageMinutes / 60 / 24;
				hours = averageMinutes / 60 % 24;
				minutes = averageMinutes % 60;
			}
			else
			{
				days = 0;
				hours = 0;
				minutes = 0;
			}
			string daysText;
			if (days != 0)
			{
				// Words.GetNumEnding receives the count together with three localized word forms
				// for it.
				daysText = days + " " + Words.GetNumEnding(days, new string[3]
				{
					Localization.GetTranslationForWord(Localization.GetWord("TIME_DAY")),
					Localization.GetTranslationForWord(Localization.GetWord("TIME_DAYS2")),
					Localization.GetTranslationForWord(Localization.GetWord("TIME_DAYS5"))
				});
			}
			else
			{
				daysText = string.Empty;
			}
			string hoursText;
			if (hours != 0)
			{
				hoursText = " " + hours + " " + Words.GetNumEnding(hours, new string[3]
				{
					Localization.GetTranslationForWord(Localization.GetWord("TIME_HOUR")),
					Localization.GetTranslationForWord(Localization.GetWord("TIME_HOURS2")),
					Localization.GetTranslationForWord(Localization.GetWord("TIME_HOURS5"))
				});
			}
			else
			{
				hoursText = string.Empty;
			}
			string minutesText;
			if (minutes != 0)
			{
				minutesText = " " + minutes + " " + Words.GetNumEnding(minutes, new string[3]
				{
					Localization.GetTranslationForWord(Localization.GetWord("TIME_MIN")),
					Localization.GetTranslationForWord(Localization.GetWord("TIME_MIN")),
					Localization.GetTranslationForWord(Localization.GetWord("TIME_MIN"))
				});
			}
			else
			{
				minutesText = string.Empty;
			}
			if (days == 0 && hours == 0 && minutes == 0)
			{
				ratingPlayerRow.rankpoints.text = "---";
			}
			else if (days == 0)
			{
				ratingPlayerRow.rankpoints.text = hoursText + minutesText;
			}
			else
			{
				ratingPlayerRow.rankpoints.text = daysText + hoursText;
			}
			if (i == 0)
			{
				ratingPlayerRow.isFirstPlace = true;
			}
			ratingPlayerRow.user_id = entry.GetInt("user_id");
			// The own row is searched for and mirrored only when the user is a mercenary or holds
			// an active contract. The row at index 100 is destroyed only under the same condition.
			if (ServerData.IsMercenary() || ServerData.HasActiveContract())
			{
				if (ratingPlayerRow.user_id == SAUser.USER_DB_ID && myrateobj == null)
				{
					myrowinlistgo = rowgo;
					myrateobj = entry;
					myrating.posemesh.text = position.ToString();
					myrating.rankicon.SetSprite(Title.GetImageName(entry.GetLongOrInt("rp", "rankpoints")));
					myrating.avatar.spriteId = myrating.avatar.GetSpriteIdByName(Shop.avatars[avatarId].name);
					myrating.flagicon.SetSprite(ServerData.flagInfo[entry.GetInt("flag_id")].name);
					myrating.nickname.text = entry.GetUtfString("name").ToUpper();
					if (squadName != string.Empty)
					{
						myrating.nickname.text = "[" + squadName + "] " + myrating.nickname.text;
					}
					myrating.contracts.text = ratingPlayerRow.contracts.text;
					myrating.rankpoints.text = ratingPlayerRow.rankpoints.text;
					ratingPlayerRow.ismyself = true;
				}
				if (i == 100)
				{
					Destroy(rowgo);
				}
			}
			if (ratingPlayerRow != null)
			{
				ratingPlayerRow.Setup();
				if (!entry.GetBool("is_active"))
				{
					ratingPlayerRow.nickname.color = new Color(1f, 1f, 1f, 0.3019608f);
				}
			}
		}
		scroll.ContentLength = scroll.MeasureContentLength() + 112.2f;
		// Unlike the player list, a missing own entry hides the pinned row entirely.
		if (myrateobj == null)
		{
			myrating.gameObject.SetActive(false);
		}
		inprocess = false;
	}

	/// <summary>
	/// Builds contract rows for both sides of a mercenary contract. Every row shows the employer's
	/// name, flag, avatar and rank icon, a colored status icon and the start time. Mercenaries, or
	/// users with an active contract, also see the payout and duration; everyone else sees a
	/// progress bar and the prolong button.
	/// </summary>
	private void OnGetMercenaryContracts(ISFSArray ratingarray)
	{
		myrateobj = null;
		loadinggo.SetActive(false);
		contentgo.SetActive(true);
		for (int i = 0; i < ratingarray.Size(); i++)
		{
			ISFSObject entry = ratingarray.GetSFSObject(i);
			GameObject rowgo = Instantiate(ratingrowprefab);
			rowgo.transform.parent = scroll.contentContainer.transform;
			rowgo.transform.localPosition = new Vector3(0f, -i * 110, 0f);
			RatingPlayerRow ratingPlayerRow = rowgo.GetComponent<RatingPlayerRow>();
			ratingPlayerRow.statusIсon.gameObject.SetActive(true);
			ratingPlayerRow.rankpoints.text = string.Empty;
			// Status color by result: negative is red, 0 is green, 1 is gray, and any other value
			// is amber.
			if (entry.GetInt("result") < 0)
			{
				ratingPlayerRow.statusIсon.color = new Color(0.88235295f, 0.24313726f, 0.1764706f);
			}
			else if (entry.GetInt("result") == 0)
			{
				ratingPlayerRow.statusIсon.color = new Color(0.2901961f, 0.76862746f, 0f);
			}
			else if (entry.GetInt("result") == 1)
			{
				ratingPlayerRow.statusIсon.color = Color.gray;
			}
			else
			{
				ratingPlayerRow.statusIсon.color = new Color(0.99607843f, 0.7019608f, 0f);
			}
			// start is read as Unix seconds. It is converted to local time and formatted as day,
			// abbreviated month and 24-hour time in the current language's culture, then
			// upper-cased.
			System.DateTime dateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
			dateTime = dateTime.AddSeconds(entry.GetInt("start")).ToLocalTime();
			ratingPlayerRow.posemesh.text = string.Format(System.Globalization.CultureInfo.CreateSpecificCulture(Localization.currentLanguage.ToString()), "{0:dd MMM HH:mm}", dateTime).ToUpper();
			int payout = 0;
			// progress divided by goal is a float ratio. For example, 30 / 60 gives 0.5.
			float progress = (float)entry.GetInt("progress") / entry.GetInt("goal");
			if (ServerData.IsMercenary( ) || ServerData.HasActiveContract())
			{
				ratingPlayerRow.cost.gameObject.SetActive(true);
				// A result of -1 pays in proportion to progress, so a cost of 200 at 0.5 progress
				// shows 100. Every other result shows the full cost.
				if (entry.GetInt("result") == -1)
				{
					payout = (int)(progress * entry.GetInt("cost"));
				}
				else
				{
					payout = entry.GetInt("cost");
				}
				ratingPlayerRow.costValue.text = payout.ToString();
				// The duration is shown only for contracts with a non-zero result and end. The
				// span end minus start is split into days, hours and minutes; for example, 93784
				// seconds gives 1 day, 2 hours and 3 minutes, shown as "1 day 2 hours".
				if (entry.GetInt("result") != 0 && entry.GetInt("end") != 0)
				{
					int days = (entry.GetInt("end") - entry.GetInt("start")) / 60 / 60 / 24;
					int hours = (entry.GetInt("end") - entry.GetInt("start")) / 60 / 60 % 24;
					int minutes = (entry.GetInt("end") - entry.GetInt("start")) / 60 % 60;
					string daysText;
					if (days != 0)
					{
						daysText = days + " " + Words.GetNumEnding(days, new string[3]
						{
							Localization.GetTranslationForWord(Localization.GetWord("TIME_DAY")),
							Localization.GetTranslationForWord(Localization.GetWord("TIME_DAYS2")),
							Localization.GetTranslationForWord(Localization.GetWord("TIME_DAYS5"))
						});
					}
					else
					{
						daysText = string.Empty;
					}
					string hoursText;
					if (hours != 0)
					{
						hoursText = " " + hours + " " + Words.GetNumEnding(hours, new string[3]
						{
							Localization.GetTranslationForWord(Localization.GetWord("TIME_HOUR")),
							Localization.GetTranslationForWord(Localization.GetWord("TIME_HOURS2")),
							Localization.GetTranslationForWord(Localization.GetWord("TIME_HOURS5"))
						});
					}
					else
					{
						hoursText = string.Empty;
					}
					string minutesText;
					if (minutes != 0)
					{
						minutesText = " " + minutes + " " + Words.GetNumEnding(minutes, new string[3]
						{
							Localization.GetTranslationForWord(Localization.GetWord("TIME_MIN")),
							Localization.GetTranslationForWord(Localization.GetWord("TIME_MIN")),
							Localization.GetTranslationForWord(Localization.GetWord("TIME_MIN"))
						});
					}
					else
					{
						minutesText = string.Empty;
					}
					if (days == 0 && hours == 0 && minutes == 0)
					{
						ratingPlayerRow.averageTime = "---";
					}
					else if (days == 0)
					{
						ratingPlayerRow.averageTime = hoursText + minutesText;
					}
					else
					{
						ratingPlayerRow.averageTime = daysText + hoursText;
					}
					ratingPlayerRow.timeBtn.gameObject.SetActive(true);
				}
			}
			else
			{
				// Records the merc_id of each contract with result 0 in the shared my_active_mercs
				// list, once per id.
				if (entry.GetInt("result") == 0 && !MercContractBtnControl.my_active_mercs.Contains(entry.GetInt("merc_id")))
				{
					MercContractBtnControl.my_active_mercs.Add(entry.GetInt("merc_id"));
				}
				ratingPlayerRow.progress.gameObject.SetActive(true);
				float x = ratingPlayerRow.progressBar.dimensions.x;
				// A progress between 0.98 and 1 is drawn at 0.98, so an unfinished contract never
				// fills the bar. A progress of 1 or more is left as is.
				if (progress > 0.98f && progress < 1)
                {
					progress = 0.98f;
				}	
				ratingPlayerRow.progressBar.dimensions = new Vector2(x * progress, ratingPlayerRow.progressBar.dimensions.y);
				ratingPlayerRow.points_progress = entry.GetInt("progress");
				ratingPlayerRow.points_goal = entry.GetInt("goal");
				// Prolong is offered only at half progress or more, with result 0, no
				// next_contract, and an id not already in prolonged_contracts.
				ratingPlayerRow.prolongBtn.gameObject.SetActive(progress >= 0.5f && entry.GetInt("result") == 0 && entry.GetInt("next_contract") == 0 && !MercContractBtnControl.prolonged_contracts.Contains(entry.GetInt("id")));
				ratingPlayerRow.contract_id = entry.GetInt("id");
				ratingPlayerRow.contract_merc_id = entry.GetInt("merc_id");
				ratingPlayerRow.cup_option = entry.GetInt("squad_cup");
			}
			if (entry.GetInt("squad_cup") != 0)
			{
				ratingPlayerRow.cup.SetActive(true);
				ratingPlayerRow.cupValue.text = string.Empty;
				ratingPlayerRow.cupIcon.SetSprite("Cup_2");
			}
			ratingPlayerRow.rankicon.SetSprite(Title.GetImageName(entry.GetLongOrInt("erp", "employer_rankpoints")));
			ratingPlayerRow.flagicon.SetSprite(ServerData.flagInfo[entry.GetInt("employer_flag_id")].name);
			ratingPlayerRow.nickname.text = entry.GetUtfString("employer_name").ToUpper();
			ratingPlayerRow.swap_name = ratingPlayerRow.nickname.text;
			int employerAvatarId = entry.GetInt("employer_avatar_id");
			ratingPlayerRow.avatar.spriteId = ratingPlayerRow.avatar.GetSpriteIdByName(Shop.avatars[employerAvatarId].name);
			// user_id points at the other party: the employer in the mercenary view, the mercenary
			// otherwise.
			if (ServerData.IsMercenary( ) || ServerData.HasActiveContract())
			{
				ratingPlayerRow.user_id = entry.GetInt("employer_id");
			}
			else
			{
				ratingPlayerRow.user_id = entry.GetInt("merc_id");
			}
			// A result of -2 replaces the cost with the localized cancel text, faded, and hides
			// the contracts, progress and cost icon.
			if (entry.GetInt("result") == -2)
			{
				ratingPlayerRow.contracts.gameObject.SetActive(false);
				ratingPlayerRow.cost.gameObject.SetActive(true);
				ratingPlayerRow.progress.gameObject.SetActive(false);
				ratingPlayerRow.costValue.text = Localization.GetTranslationForWord(Localization.GetWord("MERC_CONTRACT_CANCEL"));
				ratingPlayerRow.costValue.color = new Color(1f, 1f, 1f, 0.3019608f);
				ratingPlayerRow.costIcon.gameObject.SetActive(false);
			}
			if (ratingPlayerRow != null)
			{
				ratingPlayerRow.Setup();
			}
		}
		scroll.ContentLength = scroll.MeasureContentLength() + 112.2f;
		if (myrateobj == null)
		{
			myrating.gameObject.SetActive(false);
		}
		inprocess = false;
	}

	/// <summary>
	/// Forces the next Update to call On, so every enable either refreshes or reuses recent
	/// content.
	/// </summary>
	private void OnEnable()
	{
		on = false;
	}

	/// <summary>
	/// Reuses existing rows if the last fetch started less than 60000 ms ago. For example, a last
	/// fetch at 1,000,000 ms with now at 1,030,000 ms is reused, because 1,000,000 &gt; 970,000.
	/// Otherwise it records the time, clears the rows and starts the fetch coroutine for this area.
	/// </summary>
	public void On()
	{
		on = true;
		long now = Util.GetUTCUnixTimeMSecs();
		if (lastTimeOn > now - 60000)
		{
			loadinggo.SetActive(false);
			contentgo.SetActive(true);
		}
		else
		{
			lastTimeOn = now;
			Reset();
			if (area != Areas.flag)
			{
				StartCoroutine(GetRating());
			}
			else
			{
				StartCoroutine(CupGetRatings());
			}
		}
	}

	/// <summary>
	/// Stops the pending fetch and clears the guard so the next enable can request again. Both
	/// coroutines are stopped by name.
	/// </summary>
	private void OnDisable()
	{
		if (area != Areas.flag)
		{
			StopCoroutine("GetRating");
		}
		else
		{
			StopCoroutine("CupGetRatings");
		}
		inprocess = false;
	}

	/// <summary>
	/// Sends the flag cup request after a half-second delay, unless one is already in progress.
	/// </summary>
	private IEnumerator CupGetRatings()
	{
		if (!inprocess)
		{
			inprocess = true;
			loadinggo.SetActive(true);
			contentgo.SetActive(false);
			yield return new WaitForSeconds(0.5f);
			if (area == Areas.flag)
			{
				SocketServerLink.Instance.CupGetRatings();
			}
		}
	}

	/// <summary>
	/// Sends the request matching type and area after a half-second delay, logging a screen name
	/// for most of them. Personal, friends and squad requests pass numeric board codes. Mercenary
	/// leagues 1 to 4 map to 0 to 3 and top 100 maps to -1.
	/// </summary>
	private IEnumerator GetRating()
	{
		if (!inprocess)
		{
			inprocess = true;
			loadinggo.SetActive(true);
			contentgo.SetActive(false);
			yield return new WaitForSeconds(0.5f);
			if (type == Type.personal)
			{
				switch (area)
				{
					case Areas.week:
						GA.LogScreen("Ratings Personal Week");
						SocketServerLink.Instance.GetRatings(2);
						break;
					case Areas.alltime:
						GA.LogScreen("Ratings Personal All Time");
						SocketServerLink.Instance.GetRatings(3);
						break;
					case Areas.league:
						GA.LogScreen("Ratings Personal League");
						SocketServerLink.Instance.GetRatings(4);
						break;
					case Areas.region:
						GA.LogScreen("Ratings Personal Region");
						SocketServerLink.Instance.GetRatings(5);
						break;
					case Areas.weekRoyal:
						GA.LogScreen("Ratings Personal Royal");
						SocketServerLink.Instance.GetRatings(6);
						break;
				}
			}
			if (type == Type.friends)
			{
				switch (area)
				{
					case Areas.week:
						GA.LogScreen("Ratings Friends Week");
						SocketServerLink.Instance.FriendsGetRatings(2);
						break;
					case Areas.alltime:
						GA.LogScreen("Ratings Friends All Time");
						SocketServerLink.Instance.FriendsGetRatings(3);
						break;
				}
			}
			if (type == Type.squad)
			{
				switch (area)
				{
					case Areas.week:
						GA.LogScreen("Ratings Squad Week");
						SocketServerLink.Instance.SquadGetRatings(2);
						break;
					case Areas.alltime:
						GA.LogScreen("Ratings Squad All Time");
						SocketServerLink.Instance.SquadGetRatings(3);
						break;
					case Areas.find:
						GA.LogScreen("Ratings Find Squad");
						SocketServerLink.Instance.SquadSearch(searchtext.Text, true);
						break;
					case Areas.findOpen:
						GA.LogScreen("Ratings Find Open Squad");
						SocketServerLink.Instance.SquadSearch(searchtext.Text, false);
						break;
					case Areas.weekRoyal:
						GA.LogScreen("Ratings Squad Royal");
						SocketServerLink.Instance.SquadGetRatings(4);
						break;
					case Areas.tournament:
						GA.LogScreen("Ratings Squad Tournament");
						SocketServerLink.Instance.SquadGetRatings(5);
						break;
				}
			}
			// Every type except mercenary has already sent its request, so the coroutine ends
			// here.
			if (type != Type.mercenary)
			{
				yield break;
			}
			switch (area)
			{
				case Areas.mercLeague1:
					SocketServerLink.Instance.MercGetRating(0);
					break;
				case Areas.mercLeague2:
					SocketServerLink.Instance.MercGetRating(1);
					break;
				case Areas.mercLeague3:
					SocketServerLink.Instance.MercGetRating(2);
					break;
				case Areas.mercLeague4:
					SocketServerLink.Instance.MercGetRating(3);
					break;
				case Areas.mercTop100:
					SocketServerLink.Instance.MercGetRating(-1);
					break;
				case Areas.myMercs:
					SocketServerLink.Instance.MercGetMercs();
					break;
				case Areas.contracts:
					SocketServerLink.Instance.MercGetContracts();
					break;				
			}
		}
	}

	private void Update()
	{
		spiner.Rotate(new Vector3(0f, 0f, angle * Time.deltaTime));
		// Hides the pinned own-entry row while the own row in the list is above a world y of -530,
		// and shows it otherwise. Which pinned row is affected depends on type and area: squad,
		// flag cup or player.
		if ((myrateobj != null || myratecupobj != null || myratesquadobj != null) && myrowinlistgo != null)
		{
			if (myrowinlistgo.transform.position.y > -530f)
			{
				if (type == Type.squad)
				{
					myratingsquad.gameObject.SetActive(false);
				}
				else if (area != Areas.flag)
				{
					myrating.gameObject.SetActive(false);
				}
				else
				{
					myratingcup.gameObject.SetActive(false);
				}
			}
			else if (type == Type.squad)
			{
				myratingsquad.gameObject.SetActive(true);
			}
			else if (area != Areas.flag)
			{
				myrating.gameObject.SetActive(true);
			}
			else
			{
				myratingcup.gameObject.SetActive(true);
			}
		}
		// When the friends data changed after the last fetch, lastTimeOn is zeroed and on cleared.
		// The On call below then skips the 60 second reuse and refetches.
		if (type == Type.friends)
		{
			if (SAUser.friends_updated > lastTimeOn)
			{
				lastTimeOn = 0L;
				on = false;
			}
		}
		if (!on)
		{
			On();
		}
	}

	/// <summary>
	/// Mirrors every subscription made in Start for the same type and area pairings.
	/// </summary>
	private void OnDestroy()
	{
		if (type == Type.personal)
		{
			switch (area)
			{
				case Areas.week:
					SocketServerLink.Instance.OnGetWeekRatings -= OnGetRatings;
					break;
				case Areas.alltime:
					SocketServerLink.Instance.OnGetAllTimeRatings -= OnGetRatings;
					break;
				case Areas.league:
					SocketServerLink.Instance.OnGetLeagueRatings -= OnGetRatings;
					break;
				case Areas.region:
					SocketServerLink.Instance.OnGetRegionRatings -= OnGetRatings;
					break;
				case Areas.flag:
					SocketServerLink.Instance.OnGetCupRatings -= OnCupGetRatings;
					break;
				case Areas.weekRoyal:
					SocketServerLink.Instance.OnGetChampionRatings -= OnGetRatings;
					break;
			}
		}
		if (type == Type.friends)
		{
			switch (area)
			{
				case Areas.week:
					SocketServerLink.Instance.OnGetFriendsWeekRatings -= OnGetRatings;
					break;
				case Areas.alltime:
					SocketServerLink.Instance.OnGetFriendsAllTimeRatings -= OnGetRatings;
					break;
			}
		}
		if (type == Type.squad)
		{
			switch (area)
			{
				case Areas.week:
					SocketServerLink.Instance.OnSquadRatingsWeek -= OnGetRatingsSquad;
					break;
				case Areas.alltime:
					SocketServerLink.Instance.OnSquadRatingsAllTime -= OnGetRatingsSquad;
					break;
				case Areas.find:
					SocketServerLink.Instance.OnSquadSearchOk -= OnSquadSearch;
					break;
				case Areas.findOpen:
					SocketServerLink.Instance.OnSquadSearchOk -= OnSquadSearch;
					break;
				case Areas.weekRoyal:
					SocketServerLink.Instance.OnSquadRatingsChampion -= OnGetRatingsSquad;
					break;
				case Areas.tournament:
					SocketServerLink.Instance.OnSquadRatingsTournament -= OnGetRatingsSquad;
					break;
			}
		}
		if (type == Type.mercenary)
		{
			switch (area)
			{
				case Areas.mercLeague1:
					SocketServerLink.Instance.OnGetMercRatings -= OnGetMercenaryRatings;
					break;
				case Areas.mercLeague2:
					SocketServerLink.Instance.OnGetMercRatings -= OnGetMercenaryRatings;
					break;
				case Areas.mercLeague3:
					SocketServerLink.Instance.OnGetMercRatings -= OnGetMercenaryRatings;
					break;
				case Areas.mercLeague4:
					SocketServerLink.Instance.OnGetMercRatings -= OnGetMercenaryRatings;
					break;
				case Areas.mercTop100:
					SocketServerLink.Instance.OnGetMercRatings -= OnGetMercenaryRatings;
					break;
				case Areas.myMercs:
					SocketServerLink.Instance.OnGetMyMercs -= OnGetMercenaryContracts;
					break;
				case Areas.contracts:
					SocketServerLink.Instance.OnGetMercsContracts -= OnGetMercenaryContracts;
					break;
			}
		}
	}
}
