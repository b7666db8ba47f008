/*
 * Scene tests for data-driven widgets and static helpers. Each test sets state on the scene built
 * by SceneTest, then advances frames or sends input through Run command strings. It then checks
 * the resulting labels, sprites, positions and Count tallies of emitted lines.
 */
using UnityEngine;
using Xunit;

public class DataTests : SceneTest
{
    [Fact]
    public void CreditsListRowsScrollOnTheirOwnAndPauseOnTouch()
    {
        var credits = Get<InfoMenu>("Credits");
        // Both workers are added before any frame runs, so the list is built with them in it.
        credits.workers.Add(new InfoMenu.Worker("TIME_DAY", "VIP"));
        credits.workers.Add(new InfoMenu.Worker("TIME_DAY", "VIP"));
        Run("frames 2");
        Assert.Equal("CREDITS", credits.header.text);
        var rows = Rows<CreditsElement>("Credits/scrollablearea");
        Assert.Equal(7, rows.Length);
        Assert.Equal(new[] { "day", "", "" }, new[] { rows[0].role.text, rows[1].role.text, rows[2].role.text });
        Assert.Equal("Game design", rows[2].peoplename.text);
        // The seventh row ends 480 below the origin, which is 80 per row if the rows are evenly
        // spaced from zero.
        Assert.Equal(-480f, rows[6].transform.localPosition.y);

        // With no touch on the list, each frame advances the auto-scroll value.
        float before = credits.scrollablearea.Value;
        Run("frames 1");
        Assert.True(credits.scrollablearea.Value > before);
        // Holding the background item must freeze the auto-scroll, so three more frames leave the
        // value where the press found it.
        Run("down Credits/scrollablearea/backgroundUIItem");
        float paused = credits.scrollablearea.Value;
        Run("frames 3");
        Assert.Equal(paused, credits.scrollablearea.Value);
        // Releasing near the end (0.999) lets one frame carry the value past 1, and it is expected
        // back at 0, so the credits loop rather than stop.
        Run("scroll Credits/scrollablearea 0.999", "up Credits/scrollablearea/backgroundUIItem", "frames 1");
        Assert.Equal(0f, credits.scrollablearea.Value);
    }

    [Fact]
    public void AgreementLinesStayInEnglish()
    {
        // German is selected, yet the agreement row stays in English. The credits row shows its
        // bare key, so the agreement lines do not go through the translation lookup.
        Localization.currentLanguage = "de";
        // An empty agreement preference plus a player name is what makes the agreement dialog
        // appear at start.
        PlayerPrefs.SetString(PlayerPrefsKeys.AGREEMENT, "");
        SAUser.PLAYER_NAME = "PLAYER";
        Run("frames 3");
        Assert.Equal("By playing you accept this agreement.", Rows<CreditsElement>("AgreementDialog/Agreement/scrollablearea")[0].peoplename.text);
        Assert.Equal("INFO_CREDITS_1", Rows<CreditsElement>("Credits/scrollablearea")[0].peoplename.text);
    }

    [Fact]
    public void MissingWordTranslatesToItsKey()
    {
        // The unsafe lookup returns null for an unknown key, while the GetWord path falls back to
        // the key itself and emits exactly one line naming it.
        Assert.Null(Localization.GetWordUnsafe("NO_SUCH_KEY"));
        Assert.Equal("NO_SUCH_KEY", Localization.GetTranslationForWord(Localization.GetWord("NO_SUCH_KEY")));
        Assert.Equal(1, Count("NO_SUCH_KEY"));
    }

    [Fact]
    public void RewardPairShowsOneValueOrTheVipColumns()
    {
        var pair = Get<RewardPair>("RewardPair");
        // A single value hides the other reward pairs; ShowVIP fills the two VIP columns instead.
        pair.Show(250);
        Assert.Equal("250", pair.valueLbl.text);
        Assert.False(pair.otherRewardPairs[0].activeSelf);

        pair.ShowVIP(10, 20);
        // With the default VIP status, the columns read VIP 3 and VIP 4.
        Assert.Equal(new[] { "VIP 3", "VIP 4", "10", "20" }, new[] { pair.vip_status_1.text, pair.vip_status_2.text, pair.valueLbl_1.text, pair.valueLbl_2.text });
        Assert.True(pair.vip_2.activeSelf);
        // At status 10 the second VIP column is no longer shown.
        SAUser.vip_status = 10;
        pair.ShowVIP(10, 20);
        Assert.False(pair.vip_2.activeSelf);
    }

    [Theory]
    [InlineData(1, "a")]
    [InlineData(21, "a")]
    [InlineData(2, "b")]
    [InlineData(22, "b")]
    [InlineData(5, "c")]
    [InlineData(11, "c")]
    [InlineData(12, "c")]
    [InlineData(111, "c")]
    public void PluralFormFollowsTheNumber(int n, string form)
    {
        // 21 and 22 take the same forms as 1 and 2, while 11, 12 and 111 fall to the third form.
        // So the last two digits decide, and the teens are an exception.
        Assert.Equal(form, Words.GetNumEnding(n, new[] { "a", "b", "c" }));
    }

    [Fact]
    public void TitleStepIsTheHighestThresholdReached()
    {
        // 99 is below the first threshold and maps to step 0; 100 reaches step 1, and a million
        // maps to the top image Title_7.
        Assert.Equal(0, Title.GetImageIndex(99));
        Assert.Equal(1, Title.GetImageIndex(100));
        Assert.Equal("Title_7", Title.GetImageName(1000000));
    }

    [Fact]
    public void SceneNameIsSetOnAwake()
    {
        SniperArena.currentSceneName = SniperArena.SceneNames.ARENA;
        // Building the scene runs Awake, which overwrites the ARENA value set above with MENU.
        Scene.Build();
        Assert.Equal(SniperArena.SceneNames.MENU, SniperArena.currentSceneName);
    }

    [Fact]
    public void GrayedButtonShowsTheInactiveSprite()
    {
        var button = Get<GrayButton>("GrayButton");
        // The grayed setter swaps the sprite at once, without waiting for a frame.
        button.grayed = true;
        Assert.Equal("btn_unactive", button.sprite.CurrentSpriteName);
        button.grayed = false;
        Assert.Equal("BtnOrange", button.sprite.CurrentSpriteName);
    }

    [Fact]
    public void ResetCacheCleansFromTheSixthTap()
    {
        // Five taps produce no cleaning; the sixth tap is the first that triggers it.
        Run("frames 1", "click ResetCache", "click ResetCache", "click ResetCache", "click ResetCache", "click ResetCache");
        Assert.Equal(0, Count("Cleaning cache"));
        Run("click ResetCache");
        Assert.Equal(1, Count("Cleaning cache"));
    }

    [Fact]
    public void AlignedObjectsFollowTheirOwnersBounds()
    {
        // Centre at the origin with size 100 by 40 gives extents of 50 and 20.
        var bounds = new Bounds(new Vector3(0f, 0f, 0f), new Vector3(100f, 40f, 0f));
        GameObject.Find("GUIAlign/m_Parent").GetComponent<Renderer>().bounds = bounds;
        GameObject.Find("GUIAlignToParent/m_Parent").GetComponent<Renderer>().bounds = bounds;
        var anchored = Get<GUIAlignWithAnchor>("GUIAlignWithAnchor");
        anchored.transform.localPosition = new Vector3(5f, 5f, 0f);
        anchored.owner.AddComponent<Renderer>().bounds = bounds;
        var anchored2 = Get<GUIAlignWithAnchor2>("GUIAlignWithAnchor2");
        // This aligner keeps its own localPosition field; after a frame its transform is expected
        // at the negation of it, (-5,-5).
        anchored2.localPosition = new Vector3(5f, 5f, 0f);
        anchored2.owner.AddComponent<Renderer>().bounds = bounds;
        Run("frames 1");
        Assert.Equal(new Vector3(-5f, -5f, 0f), anchored2.transform.localPosition);
        Assert.Equal(100f, GameObject.Find("GUIAlign").transform.localPosition.x);
        Assert.Equal(new Vector3(48f, -2f, 0f), GameObject.Find("GUIAlignToParent").transform.localPosition);
        // While the owner's bounds stay centred at the origin, the anchored object keeps its (5,5)
        // offset.
        Assert.Equal(new Vector3(5f, 5f, 0f), anchored.transform.localPosition);

        // Moving the owner's bounds centre 10 along x shifts the anchored object by the same 10,
        // from 5 to 15, so it follows the owner.
        anchored.owner.GetComponent<Renderer>().bounds = new Bounds(new Vector3(10f, 0f, 0f), bounds.size);
        Run("frames 1");
        Assert.Equal(new Vector3(15f, 5f, 0f), anchored.transform.localPosition);
    }
}
