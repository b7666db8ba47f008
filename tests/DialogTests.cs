/*
 * Scene tests for dialogs. They open dialogs through clicks or startup state, drive their buttons
 * and inputs with Run commands, and check visibility, error text, stored PlayerPrefs and Count
 * tallies. Each test checks that closing a dialog removes it from the scene and that only the
 * intended action sends a request or stores a preference.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DialogTests : SceneTest
{
    [Fact]
    public void FriendSearchDialogChecksTheIdAndMovesWithFocus()
    {
        // The 7 is typed while the dialog is still opening; after a frame the input is expected
        // empty, so the dialog clears it when shown.
        Run("frames 1", "click SearchFriends", "type FriendsSearchDialog/UserInput 7", "frames 1");
        var dialog = Get<FriendsSearchDialog>("DialogCamera/centerPosition/FriendsSearchDialog");
        Assert.Equal(DialogBasic.State.SHOWN, dialog.state);
        Assert.True(GameObject.Find("FriendsSearchDialog/m_BackButton").activeSelf);
        Assert.Equal("", dialog.UserInput.Text);

        // An empty ID and a non-numeric ID each set their own error text, and the error renderer
        // is turned on.
        Run("click FriendsSearchDialog/button");
        Assert.Equal("Enter the player's ID.", dialog.errormesh.text);
        Run("type FriendsSearchDialog/UserInput 12a", "click FriendsSearchDialog/button");
        Assert.Equal("The ID must be a number.", dialog.errormesh.text);
        Assert.True(dialog.errormesh.GetComponent<Renderer>().enabled);

        // Focusing the input lifts the dialog panel to y 200, and unfocusing returns it to 0.
        Run("focus FriendsSearchDialog/UserInput on", "frames 1");
        Assert.Equal(200f, dialog.dialog.transform.localPosition.y);
        Run("focus FriendsSearchDialog/UserInput off", "frames 1");
        Assert.Equal(0f, dialog.dialog.transform.localPosition.y);

        Run("click FriendsSearchDialog/m_BackButton", "frames 1");
        Assert.Null(GameObject.Find("FriendsSearchDialog"));
    }

    [Fact]
    public void AgreementShowsOnFirstLaunchUntilAccepted()
    {
        // An empty agreement preference with a set player name makes the agreement dialog show at
        // startup.
        PlayerPrefs.SetString(PlayerPrefsKeys.AGREEMENT, "");
        SAUser.PLAYER_NAME = "PLAYER";
        Run("frames 2");
        var agreement = Get<MessageGirl02Dialog>("DialogCamera/centerPosition/AgreementDialog");
        Assert.Equal(DialogBasic.priorityAgreementDialog, agreement.priority);
        Assert.Equal("USER AGREEMENT", Text("AgreementDialog/Agreement/header"));

        // OK stores acceptance, so a rebuilt scene no longer shows the agreement.
        Run("click AgreementDialog/okButton", "frames 1");
        Assert.Null(GameObject.Find("AgreementDialog"));
        Scene.Build();
        Run("frames 1");
        Assert.Null(GameObject.Find("AgreementDialog"));
    }

    [Fact]
    public void OtherMessagesDoNotStoreTheAgreement()
    {
        PlayerPrefs.SetString(PlayerPrefsKeys.AGREEMENT, "");
        // Confirming a patch-notes dialog shares the OK button name, but it must leave the
        // agreement preference empty.
        Run("frames 1", "click WhatsNewDialog/okButton");
        Assert.Equal("", PlayerPrefs.GetString(PlayerPrefsKeys.AGREEMENT));
    }

    [Fact]
    public void WhatsNewShowsThePatchNotesOnceAfterAnUpdate()
    {
        Run("frames 1");
        Transform center = DialogCamera.Instance.centerPosition;
        // The last child under the centre position is the newest dialog and carries the latest
        // patch note; three patch-note dialogs are stacked in all.
        MessageGirl02Dialog last = center.GetChild(center.childCount - 1).GetComponent<MessageGirl02Dialog>();
        Assert.Equal("Mercenaries: hire a player for a week.", last.message.text);
        Assert.Equal(3, center.Cast<Transform>().Count(t => t.name == "WhatsNewDialog"));
        // Showing the notes records the current version, so a rebuilt scene shows none.
        Assert.Equal("2.1", PlayerPrefs.GetString(PlayerPrefsKeys.LAST_VERSION));

        Scene.Build();
        Run("frames 1");
        Assert.Null(GameObject.Find("WhatsNewDialog"));
    }

    [Fact]
    public void FirstInstallShowsNoPatchNotes()
    {
        // An empty last version counts as a first install, so no patch notes appear.
        PlayerPrefs.SetString(PlayerPrefsKeys.LAST_VERSION, "");
        Run("frames 1");
        Assert.Null(GameObject.Find("WhatsNewDialog"));
    }

    [Fact]
    public void ResetProgressAsksFirst()
    {
        Connect();
        Run("click ResetProgress", "frames 1");
        Assert.Equal("ARE YOU SURE?", Text("ConfirmDialog/header"));
        Assert.Equal("All your progress will be lost. Reset it?", Text("ConfirmDialog/message"));
        // Declining closes the dialog without any reset request.
        Run("click ConfirmDialog/nobutton", "frames 1");
        Assert.Null(GameObject.Find("ConfirmDialog"));
        Assert.Equal(0, Count("progress.reset"));

        // Confirming sends exactly one progress.reset request with empty arguments.
        Run("click ResetProgress", "frames 1", "click ConfirmDialog/yesbutton", "frames 2");
        Assert.Null(GameObject.Find("ConfirmDialog"));
        Assert.Equal(1, Count("server <- progress.reset {}"));
    }

    [Fact]
    public void ServerSelectListsTheServersAndConnectsToTheChosenOne()
    {
        Run("frames 2");
        Assert.Equal("AMERICA", Text("ServerSelectDialog/controller/AMERICA"));
        // Choosing a server connects to its host and port and closes the list.
        Run("click ServerSelectDialog/controller/AMERICA", "frames 1");
        Assert.Equal(1, Count("connected to localhost:9934"));
        Assert.Null(GameObject.Find("ServerSelectDialog"));
    }

    [Fact]
    public void ServerSelectBackHidesIt()
    {
        // Backing out closes the list and never connects.
        Run("frames 2", "click ServerSelectDialog/backButton", "frames 1");
        Assert.Null(GameObject.Find("ServerSelectDialog"));
        Assert.Equal(0, Count("connected"));
    }

    [Fact]
    public void OneServerListedConnectsStraightAway()
    {
        // A server file with one tab-separated line (id, name, host, port) skips the list and
        // connects straight to that host and port.
        Engine.AddResource("Servers", new TextAsset("1\tEUROPE\t127.0.0.1\t9933\n"));
        Run("frames 1");
        Assert.Equal(1, Count("connected to 127.0.0.1:9933"));
        Assert.Null(GameObject.Find("ServerSelectDialog"));
    }

    [Fact]
    public void GiftDialogShowsWhatCanBeSentAndChecksTheAmounts()
    {
        Run("frames 1");
        var gift = Get<TransferGiftDialog>("TransferGiftDialog");
        // The dialog starts with 1000 dollars and 50 crystals available to send.
        Assert.Equal("DOLLARS: 1000", gift.dollarsText.text);
        Assert.Equal("CRYSTALS: 50", gift.crystalsText.text);

        // Non-numeric input fails the check with a number prompt.
        gift.dollarsInput.Text = "x";
        Assert.False(gift.CheckEnteredNumber());
        Assert.Equal("Enter a number.", gift.errormesh.text);
        gift.dollarsInput.Text = "";
        // 51 crystals is one more than the 50 available, so it fails as too much.
        gift.crystalsInput.Text = "51";
        Assert.False(gift.CheckEnteredNumber());
        Assert.Equal("You cannot send that much.", gift.errormesh.text);
        // A negative amount is rejected too.
        gift.crystalsInput.Text = "-5";
        Assert.False(gift.CheckEnteredNumber());
        // The limit follows the current crystal balance: with 20, sending 30 fails and sending 20
        // passes.
        Money.Cry = 20;
        gift.crystalsInput.Text = "30";
        Assert.False(gift.CheckEnteredNumber());
        gift.crystalsInput.Text = "20";
        Assert.True(gift.CheckEnteredNumber());
        // A passing check clears the error and turns the empty dollar field into "0".
        Assert.Equal("", gift.errormesh.text);
        Assert.Equal("0", gift.dollarsInput.Text);
    }

    [Fact]
    public void TerritoryBidChecksTheMinimumAndTheBalance()
    {
        Run("frames 1");
        var bid = Get<TerritoryBidDialog>("TerritoryBidDialog");
        bid.crystalsInput.Text = "";
        // The check returns 0 for an empty bid below the minimum, -1 for 501, and 1 for a valid
        // 10, which also hides the error.
        Assert.Equal(0, bid.CheckEnteredNumber());
        Assert.Equal("The bid is below the minimum.", bid.errormesh.text);
        bid.crystalsInput.Text = "501";
        Assert.Equal(-1, bid.CheckEnteredNumber());
        bid.crystalsInput.Text = "10";
        Assert.Equal(1, bid.CheckEnteredNumber());
        Assert.False(bid.errormesh.GetComponent<Renderer>().enabled);
    }
}
