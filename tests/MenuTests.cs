/*
 * Scene tests for the ratings menu and the mercenary contracts reached from it. After Connect,
 * pages are shown and their rows are checked for labels, sprites, layout and the requests they
 * send. Row taps, arrow swipes and hire dialogs are driven through tk2dUIItem clicks and Run
 * commands. Static fields such as ServerData leagues, SAUser and Money are set before the page or
 * dialog reads them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void PersonalWeekListsPlayersAndPinsTheViewer()
    {
        Connect();
        // Five frames let the default week page send its single request and fill its rows.
        Run("frames 5");
        Assert.Equal(1, Count("screen: Ratings Personal Week"));
        Assert.Equal(1, Count("server <- ratings.get {type=2}"));
        var rows = Rows<RatingPlayerRow>("personal_week/scroll");
        Assert.Equal(3, rows.Length);
        // The second row sits 110 below the origin, so rows are spaced 110 apart if the first
        // starts at zero.
        Assert.Equal(-110f, rows[1].transform.localPosition.y);
        Assert.Equal(new[] { "2", "[EAGLES] GHOST", "3000" }, new[] { rows[1].posemesh.text, rows[1].nickname.text, rows[1].rankpoints.text });
        Assert.Equal(new[] { "FLAG_FRANCE", "Avatar_4", "Title_4", "Cup_3" }, new[] { rows[1].flagicon, rows[1].avatar, rows[1].rankicon, rows[1].cupIcon }.Select(s => s.CurrentSpriteName));
        Assert.False(rows[1].cupValue.gameObject.activeSelf);
        // The first row shows a cup count of x2 with a faded cup icon, while the second row hides
        // its count.
        Assert.Equal("x2", rows[0].cupValue.text);
        Assert.Equal(0.2f, rows[0].cupIcon.color.a);
        // The third row is the viewer's, marked by the black background.
        Assert.True(rows[2].BlackBG.activeSelf);
        Assert.Equal("10", Text("personal_week/cupOneText"));

        // The pinned copy repeats the viewer's row and stays hidden while that row is in view.
        var pinned = Get<RatingPlayerRow>("personal_week/myrating");
        Assert.Equal(("3", "[WOLVES] HAWK"), (pinned.posemesh.text, pinned.nickname.text));
        Assert.False(pinned.gameObject.activeSelf);
        // Shifting the content by 400 moves the viewer's row out of view, so after a frame the
        // pinned copy appears.
        GameObject.Find("personal_week/scroll/contentContainer").transform.localPosition = new Vector3(0f, -400f, 0f);
        Run("frames 1");
        Assert.True(pinned.gameObject.activeSelf);

        // Leaving the page and returning reuses the loaded data, so the request count stays at
        // one.
        ShowPage("personal_alltime");
        ShowPage("personal_week");
        Assert.Equal(1, Count("ratings.get {type=2}"));
    }

    [Fact]
    public void ViewerMissingFromTheListIsNotFound()
    {
        Connect();
        // The viewer is absent from the all-time list, so the pinned row is shown with position 0
        // and the viewer's own name and flag.
        ShowPage("personal_alltime");
        Assert.Equal("90000", Rows<RatingPlayerRow>("personal_alltime/scroll")[0].rankpoints.text);
        var pinned = Get<RatingPlayerRow>("personal_alltime/myrating");
        Assert.True(pinned.gameObject.activeSelf);
        Assert.Equal(("0", "[WOLVES] HAWK", "FLAG_USA"), (pinned.posemesh.text, pinned.nickname.text, pinned.flagicon.CurrentSpriteName));
    }

    [Fact]
    public void RoyalShowsTheEliteCupCounts()
    {
        Connect();
        SAUser.cups[2] = 1;
        ShowPage("personal_weekRoyal");
        Assert.Equal(("3", "3"), (Text("personal_weekRoyal/cupThreeText"), Text("personal_weekRoyal/cupOneEliteText")));
        // The royal page logs its own screen name.
        Assert.Equal(1, Count("screen: Ratings Personal Royal"));
    }

    [Fact]
    public void FriendsPageReloadsOnceTheFriendsChange()
    {
        Connect();
        ShowPage("friends_week");
        Assert.Equal("[EAGLES] GHOST", Rows<RatingPlayerRow>("friends_week/scroll")[0].nickname.text);
        // Moving the friends-updated time 1000 ms into the future marks the friends list as
        // changed, so within seven frames the page requests its ratings a second time.
        SAUser.friends_updated = Util.GetUTCUnixTimeMSecs() + 1000;
        Run("frames 7");
        Assert.Equal(2, Count("server <- friends.ratings {type=2}"));
    }

    [Fact]
    public void TappingAPlayerRowOpensTheirProfile()
    {
        Connect();
        Run("frames 5");
        // Tapping the profile button selects player 2002, opens the profile menu and blocks
        // further presses on the rating menu.
        Rows<RatingPlayerRow>("personal_week/scroll")[1].ProfileButton.GetComponent<tk2dUIItem>().SimulateClick();
        Assert.Equal(2002, ProfileMenuElement.player);
        Assert.True(GameObject.Find("ProfileMenu").activeSelf);
        Assert.False(MenuRating.canPress);
    }

    [Fact]
    public void SquadWeekListsSquadsAndOpensOne()
    {
        Connect();
        ShowPage("squad_week");
        var rows = Rows<RatingSquadRow>("squad_week/scroll");
        Assert.Equal(2, rows.Length);
        // The first squad row shows the name, wins, members as count over limit, rank points and a
        // cup count.
        Assert.Equal(new[] { "EAGLES", "30", "3/10", "9100", "x2" }, new[] { rows[0].squadName, rows[0].wins, rows[0].members, rows[0].rank, rows[0].cupValue }.Select(t => t.text));
        Assert.Equal("Emblem_2", rows[0].squadIcon.CurrentSpriteName);
        Assert.Equal("2", Text("squad_week/myratingsquad/posemesh"));
        Assert.Equal("5", Text("squad_week/cupTwoText"));

        // Tapping the squad button opens squad 3.
        rows[0].SquadButton.GetComponent<tk2dUIItem>().SimulateClick();
        Assert.Equal(3, MenuSquad.squadID);
        Assert.True(GameObject.Find("SquadMenu").activeSelf);
    }

    [Fact]
    public void SquadTournamentCountsTournamentCups()
    {
        Connect();
        ShowPage("squad_tournament");
        var row = Rows<RatingSquadRow>("squad_tournament/scroll").Single();
        // Tournament rows show tournament cups and swap the members icon for crossed swords; the
        // pinned squad row stays hidden.
        Assert.Equal(("x1", "Cup_4", "CrossedSwords"), (row.cupValue.text, row.cupIcon.CurrentSpriteName, row.membersIcon.CurrentSpriteName));
        Assert.Equal("1", Text("squad_tournament/cupFourText"));
        Assert.False(GameObject.Find("squad_tournament/myratingsquad").activeSelf);
    }

    [Fact]
    public void SquadNotInTheListIsNotInSquad()
    {
        Connect();
        ShowPage("squad_alltime");
        var pinned = Get<RatingSquadRow>("squad_alltime/myratingsquad");
        // A squad absent from the list shows position 0 and is flagged as not found on the server,
        // yet the pinned row stays visible.
        Assert.Equal(("0", false, true), (pinned.posemesh.text, pinned.foundonserver, pinned.gameObject.activeSelf));
    }

    [Fact]
    public void SquadSearchListsMatchesAndOpenSquads()
    {
        Connect();
        ShowPage("squad_find");
        // A search by name sends the typed text and lists the match with its OPEN status shown.
        Run("type squad_find/searchtext wol", "click squad_find/searchbtn", "frames 7");
        Assert.Equal(1, Count("server <- squad.search {text=wol, by_name=True}"));
        var found = Rows<RatingSquadRow>("squad_find/scroll").Single();
        Assert.Equal(("WOLVES", "OPEN"), (found.squadName.text, found.squadStatus.text));
        Assert.True(found.squadStatus.gameObject.activeSelf);

        ShowPage("squad_findOpen");
        // The open-squads page lists BEARS and WOLVES in that order.
        Assert.Equal(new[] { "BEARS", "WOLVES" }, Rows<RatingSquadRow>("squad_findOpen/scroll").Select(r => r.squadName.text));
    }

    [Fact]
    public void CountryCupsListFlagsAndPinTheViewersCountry()
    {
        Connect();
        ShowPage("personal_flag");
        var rows = Rows<RatingCupRow>("personal_flag/scroll");
        Assert.Equal(new[] { "GERMANY", "USA", "FRANCE" }, rows.Select(r => r.flagname.text));
        // Germany leads with x3 and x1 in its two cup columns; France has no first cup, and the
        // viewer's country USA gets the black background.
        Assert.Equal(("x3", "x1"), (rows[0].cup1Value.text, rows[0].cup2Value.text));
        Assert.False(rows[2].cup1.activeSelf);
        Assert.True(rows[1].BlackBG.activeSelf);
        var pinned = Get<RatingCupRow>("personal_flag/myratingcup");
        // The pinned row repeats the viewer's country at position 2 and hides the second cup
        // column.
        Assert.Equal(("2", "USA", "x1"), (pinned.posemesh.text, pinned.flagname.text, pinned.cup1Value.text));
        Assert.False(pinned.cup2.activeSelf);
    }

    [Fact]
    public void CountryMissingFromTheListIsNotFound()
    {
        Connect();
        // Flag 4 is absent from the list, so the pinned row reads NOT FOUND with the country name
        // BRAZIL.
        SAUser.flag_id = 4;
        ShowPage("personal_flag");
        var pinned = Get<RatingCupRow>("personal_flag/myratingcup");
        Assert.Equal(("NOT FOUND", "BRAZIL"), (pinned.posemesh.text, pinned.flagname.text));
    }

    [Fact]
    public void MercenaryLeagueShowsContractsAndAverageTimes()
    {
        Connect();
        ShowPage("mercenary_mercLeague1");
        // The first league page asks the server for league 0.
        Assert.Equal(1, Count("server <- merc.rating {league=0}"));
        var rows = Rows<RatingPlayerRow>("mercenary_mercLeague1/scroll");
        Assert.Equal(new[] { "2/2", "1/2", "0/1" }, rows.Select(r => r.contracts.text));
        // Average times are formatted as days, hours and minutes, and the second one keeps a
        // leading space. A row with no average shows three dashes.
        Assert.Equal(new[] { "1 day 1 hour", " 1 hour 30 min", "---" }, rows.Select(r => r.rankpoints.text));
        // An alpha of 0.3019608 (77/255) dims the second row's name; the other rows stay opaque.
        Assert.Equal(new[] { 1f, 0.3019608f, 1f }, rows.Select(r => r.nickname.color.a));
        Assert.Empty(Rows<RatingPlayerRow>("mercenary_mercLeague2/scroll"));
    }

    [Fact]
    public void MyMercsShowProgressProlongAndCancel()
    {
        Connect();
        ShowPage("mercenary_myMercs");
        var rows = Rows<RatingPlayerRow>("mercenary_myMercs/scroll");
        // Only the first contract offers a prolong button, and its status icon has a different red
        // channel from the cancelled third one.
        Assert.Equal(new[] { true, false, false }, rows.Select(r => r.prolongBtn.gameObject.activeSelf));
        Assert.Equal(new[] { 0.2901961f, 0.88235295f }, new[] { rows[0].statusIсon.color.r, rows[2].statusIсon.color.r });
        Assert.Equal(("SHADE", "Cup_2"), (rows[0].nickname.text, rows[0].cupIcon.CurrentSpriteName));
        // The viewer's active mercs are 2003 and 2004, two of the three rows.
        Assert.Equal(new[] { 2003, 2004 }, MercContractBtnControl.my_active_mercs);
        // A cancelled contract shows CANCELLED in the cost label, hides its progress and shows the
        // cost block.
        Assert.Equal(("CANCELLED", false, true), (rows[2].costValue.text, rows[2].progress.gameObject.activeSelf, rows[2].cost.activeSelf));
        // The progress bars are 180 and 30 wide for the first two contracts, and the cancelled
        // row's bar is out of the hierarchy.
        Assert.Equal(new[] { 180f, 30f }, rows.Take(2).Select(r => r.progressBar.dimensions.x));
        Assert.False(rows[2].progressBar.gameObject.activeInHierarchy);

        // The path finds the first row's progress item. Holding it swaps the name for the points
        // progress, and releasing puts the name back.
        Run("down mercenary_myMercs/scroll/contentContainer/RatingPlayerRow/progress");
        Assert.Equal("600/ 1 000", rows[0].nickname.text);
        Run("up mercenary_myMercs/scroll/contentContainer/RatingPlayerRow/progress");
        Assert.Equal("SHADE", rows[0].nickname.text);
    }

    [Fact]
    public void MercenarySeesPayoutAndContractTime()
    {
        // The mercenary flag is set before Connect so the contracts page is built from the
        // mercenary's side.
        ServerData.is_mercenary = true;
        Connect();
        ShowPage("mercenary_contracts");
        var row = Rows<RatingPlayerRow>("mercenary_contracts/scroll").Single();
        Assert.Equal(("100", "Title_4", 2005), (row.costValue.text, row.rankicon.CurrentSpriteName, row.user_id));
        // Holding the time button shows the remaining contract time in place of the name.
        Run("down mercenary_contracts/scroll/contentContainer/RatingPlayerRow/timeBtn");
        Assert.Equal("1 day 1 hour", row.nickname.text);
    }

    [Fact]
    public void ProlongBuysAFollowUpContract()
    {
        // A zero minimum time for league 1 keeps the recalculation limit from blocking the
        // prolong.
        ServerData.merc_leagues[1].min_time = 0;
        Connect();
        ShowPage("mercenary_myMercs");
        Run("click mercenary_myMercs/scroll/contentContainer/RatingPlayerRow/prolongBtn", "frames 2");
        var dialog = Get<MercHireDialog>("DialogCamera/centerPosition/MercHireDialog");
        Assert.Equal(("PROLONG CONTRACT", "230"), (dialog.header.text, dialog.costText.text));
        // Confirming sends one prolong request for contract 1, hides that row's prolong button and
        // closes the dialog.
        Run("click MercHireDialog/button", "frames 1");
        Assert.Equal(1, Count("server <- merc.prolong {contract_id=1}"));
        Assert.False(Rows<RatingPlayerRow>("mercenary_myMercs/scroll")[0].prolongBtn.gameObject.activeSelf);
        Assert.Null(GameObject.Find("MercHireDialog"));
    }

    /// <summary>
    /// The profile of the merc 2002 (league 0, a title step above the viewer) with its hire dialog open.
    /// </summary>
    private static MercHireDialog OpenHire()
    {
        Connect();
        ProfileMenuElement.player = 2002;
        // Points the navigator at the profile menu so the next frame shows player 2002's profile.
        Get<MenuNavigator>("MenuNavigator").SetNextmenu(Get<MenuElements>("ProfileMenu"));
        // Two frames after the hire click give the dialog time to appear under the centre
        // position.
        Run("frames 1", "click ProfileMenu/hireButton", "frames 2");
        return Get<MercHireDialog>("DialogCamera/centerPosition/MercHireDialog");
    }

    [Fact]
    public void HireAddsTheCommissionsAndSendsTheRequest()
    {
        // A zero minimum time keeps the hire from being blocked by the recalculation check.
        ServerData.merc_leagues[0].min_time = 0;
        MercHireDialog dialog = OpenHire();
        // The base cost is 105; the cup option adds 10, making 115.
        Assert.Equal(("HIRE MERCENARY", "1 000", "105"), (dialog.header.text, dialog.pointsText.text, dialog.costText.text));
        Run("click MercHireDialog/cupOptionTrigger/uiItem", "frames 1");
        Assert.Equal("115", dialog.costText.text);
        // The cost follows the viewer's rank points: 0 points raise it to 130, and 5000 points
        // lower it to 110.
        Rankpoints.Value = 0;
        Run("frames 1");
        Assert.Equal("130", dialog.costText.text);
        Rankpoints.Value = 5000;
        Run("frames 1");
        Assert.Equal("110", dialog.costText.text);
        Run("click MercHireDialog/button", "frames 1");
        // The request carries the merc id and the cup option, and the viewer becomes an employer.
        Assert.Equal(1, Count("server <- merc.hire {merc_id=2002, squad_cup=True}"));
        Assert.True(SAUser.is_employer);
        Assert.Null(GameObject.Find("MercHireDialog"));
    }

    [Fact]
    public void HireWithoutEnoughCrystalsSaysSo()
    {
        ServerData.merc_leagues[0].min_time = 0;
        // 10 crystals is below the 105 base cost, so the hire shows a not-enough-crystals message
        // and sends nothing.
        Money.Cry = 10;
        OpenHire();
        Run("click MercHireDialog/button", "frames 1");
        Assert.Equal("NOT ENOUGH CRYSTALS", Text("DialogCamera/centerPosition/MessageGirl02Dialog/header"));
        Assert.Null(GameObject.Find("MercHireDialog"));
        Assert.Equal(0, Count("merc.hire"));
    }

    [Fact]
    public void HireIsBlockedAtTheContractLimit()
    {
        ServerData.merc_leagues[0].min_time = 0;
        // Three extra active mercs on an employer reach the contract limit, so the dialog hides
        // its hire button.
        SAUser.is_employer = true;
        MercContractBtnControl.my_active_mercs.AddRange(new[] { 1, 2, 3 });
        MercHireDialog dialog = OpenHire();
        Assert.Equal("You already have the most contracts you can hold.", dialog.timeoutText.text);
        Assert.False(dialog.button.gameObject.activeSelf);
    }

    [Fact]
    public void HireIsBlockedTooCloseToTheRecalculation()
    {
        // 7 * 24 + 1 is one more than the hours in a week, so no time in the week leaves enough
        // before the recalculation.
        ServerData.merc_leagues[0].min_time = 7 * 24 + 1;
        MercHireDialog dialog = OpenHire();
        Assert.Equal("Too little time is left before the weekly recalculation.", dialog.timeoutText.text);
        Assert.False(dialog.contentGO.activeSelf);
    }

    [Fact]
    public void ArrowsPreviewAndMoveToTheNeighbourPage()
    {
        Connect();
        // Pressing the right arrow previews the neighbour page; releasing plays the swipe sound
        // and switches to it.
        Run("down Arrows/rightBtn");
        Assert.True(GameObject.Find("personal_alltime/preview").GetComponent<Renderer>().enabled);
        Run("up Arrows/rightBtn");
        Assert.Equal(1, Count("sound: swipe"));
        Assert.False(GameObject.Find("personal_week").activeSelf);
        Assert.True(GameObject.Find("personal_alltime").activeSelf);
        Assert.False(GameObject.Find("personal_alltime/preview").GetComponent<Renderer>().enabled);
        var arrow = GameObject.Find("Arrows/rightBtn/sprite").GetComponent<tk2dSprite>();
        // The arrow is faded right after the swipe and fades back in over five frames.
        Assert.True(arrow.color.a < 0.5f);
        Run("frames 5");
        Assert.True(arrow.color.a > 0.8f);

        // Two steps left from personal_alltime land on mercenary_contracts.
        Run("click Arrows/leftBtn", "click Arrows/leftBtn");
        Assert.True(GameObject.Find("mercenary_contracts").activeSelf);
    }

    [Fact]
    public void RifleAnimationDropsACase()
    {
        GameObject.Find("WeaponAnimationControl/caseEjectPoint").transform.localPosition = new Vector3(1f, 2f, 0f);
        // The DropCase message spawns a Case at the eject point's position.
        Run("frames 1", "send Rifle DropCase");
        Assert.Equal(new Vector3(1f, 2f, 0f), GameObject.Find("Case").transform.position);
    }
}
