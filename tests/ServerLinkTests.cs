/*
 * Tests drive a scene and its server link through scripted input and frame steps, then check the
 * requests that reach the server and the resulting UI and state. Replies are only seen after
 * stepping frames, so each test sends first, asserts that nothing has changed yet where that
 * matters, and then advances with "frames N".
 */
using System.Linq;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;

public class ServerLinkTests : SceneTest
{
    [Fact]
    public void ReplyArrivesOnALaterFrameNotInsideTheSend()
    {
        // The handler is attached after Connect, and rows stays null until it fires.
        Connect();
        ISFSArray rows = null;
        SocketServerLink.Instance.OnGetLeagueRatings += r => rows = r;
        SocketServerLink.Instance.GetRatings(4);
        Assert.Equal(1, Count("server <- ratings.get {type=4}"));
        // The request is already counted, but no reply has been handled inside GetRatings.
        Assert.Null(rows);
        Run("frames 1");
        Assert.Equal(2, rows.Size());
    }

    [Fact]
    public void ProfileIsFilledBeforeItsEventIsRaised()
    {
        Connect();
        bool merc = false;
        // Reading PlayerProfile inside the handler shows the fields are set before the event is
        // raised.
        SocketServerLink.Instance.OnPlayerProfileReceived += () => merc = PlayerProfile.is_merc_active;
        SocketServerLink.Instance.GetPlayerProfile(2003);
        Run("frames 1");
        Assert.True(merc);
        Assert.Equal((2003, 1, 800L, 7), (PlayerProfile.user_id, PlayerProfile.merc_league, PlayerProfile.rankpoints, PlayerProfile.squad_id));
    }

    [Fact]
    public void FriendSearchOpensTheProfileOfAKnownId()
    {
        Connect();
        // The search button is clicked twice, yet only one friend.search request is expected.
        Run("click SearchFriends", "frames 1", "type FriendsSearchDialog/UserInput 2002", "click FriendsSearchDialog/button", "click FriendsSearchDialog/button");
        Assert.Equal(1, Count("server <- friend.search {user_id=2002}"));
        // Two frames cover the search reply and the profile request that follows it.
        Run("frames 2");
        Assert.Null(GameObject.Find("FriendsSearchDialog"));
        Assert.Equal(2002, ProfileMenuElement.player);
        Assert.True(GameObject.Find("ProfileMenu").activeSelf);
        Assert.False(GameObject.Find("RatingMenu").activeSelf);
        Assert.Equal(1, Count("server <- profile.get {user_id=2002}"));
    }

    [Fact]
    public void FriendSearchOfAnUnknownIdSaysSo()
    {
        Connect();
        Run("click SearchFriends", "frames 1", "type FriendsSearchDialog/UserInput 5", "click FriendsSearchDialog/button", "frames 1");
        Assert.Equal("No player has this ID.", Text("FriendsSearchDialog/errormesh"));
        // Unlike a known ID, this leaves RatingMenu active.
        Assert.True(GameObject.Find("RatingMenu").activeSelf);
    }

    [Fact]
    public void SensitivitySnapsAndIsSentOnceMoved()
    {
        SensitivityController.SetSensitivity(0.25f);
        Connect();
        var steps = GameObject.Find("Sensitivity").transform;
        // Children 1 to 5 sit 100 apart as snap marks.
        Assert.Equal(new[] { 0f, 100f, 200f, 300f, 400f }, new[] { steps.GetChild(1), steps.GetChild(2), steps.GetChild(3), steps.GetChild(4), steps.GetChild(5) }.Select(t => t.localPosition.x));
        // Releasing the thumb at 0.6 snaps it to the nearest quarter, 0.5.
        Run("scroll Sensitivity/bar 0.6", "up Sensitivity/bar/thumbBtn");
        Assert.Equal(0.5f, Get<tk2dUIScrollbar>("Sensitivity/bar").Value);

        Run("scroll Sensitivity/bar 0.625");
        GameObject.Find("Sensitivity").SetActive(false);
        // The send happens on deactivation, and 0.625 maps to 2.5.
        Assert.Equal(1, Count("server <- sensitivity.set {value=2.5}"));
        GameObject.Find("Sensitivity").SetActive(true);
        // A second deactivation with no change sends nothing more.
        GameObject.Find("Sensitivity").SetActive(false);
        Assert.Equal(1, Count("sensitivity.set"));
    }

    [Fact]
    public void SensitivityMapsBothWaysOnEachSideOfOne()
    {
        SensitivityController.SetSensitivity(0.125f);
        // The mapping is checked both ways at one point below one (0.125 to 0.75) and one point
        // above it (0.625 to 2.5).
        Assert.Equal(0.75f, SensitivityController.GetInGameSensitivity());
        SensitivityController.SetInGameSensitivity(0.75f);
        Assert.Equal(0.125f, SensitivityController.GetSensitivity());
        SensitivityController.SetInGameSensitivity(2.5f);
        Assert.Equal(0.625f, SensitivityController.GetSensitivity());
        Assert.Equal(2.5f, SensitivityController.GetInGameSensitivity());
    }
}
