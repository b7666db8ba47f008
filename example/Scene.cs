// The start's scene: built from the game's scripts the way the scene file would build it, with the
// dialog prefabs registered under the names the scripts load; and the data file loaded into it.
using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// IncludeFields lets Deserialize fill public fields of the player data types, and the enum
    /// converter reads enum values by their names in the JSON.
    /// </summary>
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

    /// <summary>
    /// Each type and area pair that MenuRatingPersonal listens for: one rating page each.
    /// </summary>
    private static readonly string[] pages =
    {
        "personal week", "personal alltime", "personal league", "personal region", "personal flag", "personal weekRoyal",
        "friends week", "friends alltime",
        "squad week", "squad alltime", "squad find", "squad findOpen", "squad weekRoyal", "squad tournament",
        "mercenary mercLeague1", "mercenary mercLeague2", "mercenary mercLeague3", "mercenary mercLeague4",
        "mercenary mercTop100", "mercenary myMercs", "mercenary contracts",
    };

    /// <summary>
    /// The parts of a rating row that its prefab keeps hidden until the row's data shows them.
    /// </summary>
    private static readonly string[] hiddenRowParts =
    {
        "fill", "BlackBG", "cup", "cup1", "cup2", "veteran", "contracts", "cost", "statusI\u0441on", "progress",
        "timeBtn", "prolongBtn", "pointsI\u0441on", "squadStatus",
    };

    /// <summary>
    /// The data file: "player" fields ("Class.field") into the static classes, "prefs" into the
    /// stored prefs, "server" into the server stand-in.
    /// </summary>
    public static void Load(string json)
    {
        using JsonDocument doc = JsonDocument.Parse(json);
        // All three sections (player, prefs and server) must be present, because GetProperty
        // throws on a missing one. A key such as "SAUser.flag_id" splits at the dot into a class,
        // looked up in SAUser's assembly, and a public field. A class that is not found gives null
        // and the next call throws. SetValue with a null target works only for static fields.
        foreach (JsonProperty p in doc.RootElement.GetProperty("player").EnumerateObject())
        {
            string[] name = p.Name.Split('.');
            var field = typeof(SAUser).Assembly.GetType(name[0]).GetField(name[1]);
            // The value is read as the field's own type, so JSON arrays and objects fill typed
            // arrays, lists and classes.
            field.SetValue(null, p.Value.Deserialize(field.FieldType, options));
        }
        foreach (JsonProperty p in doc.RootElement.GetProperty("prefs").EnumerateObject())
        {
            // Each pref must be a JSON string or null; GetString throws on numbers and other
            // kinds.
            PlayerPrefs.SetString(p.Name, p.Value.GetString());
        }
        // The server section goes on as raw JSON text, which GameServer.Load splits into its
        // tables.
        GameServer.Load(doc.RootElement.GetProperty("server").GetRawText());
    }

    public static void Build()
    {
        Engine.Clear();
        Engine.Build<tk2dCamera>("tk2dCamera");
        DialogCamera dialogCamera = Engine.Build<DialogCamera>("DialogCamera");
        // The camera is tagged DialogCamera, and its centerPosition later places the bid and gift
        // dialogs.
        dialogCamera.gameObject.tag = "DialogCamera";
        // Dialog registers each prefab as a resource under the given name, so the same dialog type
        // serves under both names, MessageGirl02Dialog and WhatsNewDialog.
        Dialog<MessageGirl02Dialog>("MessageGirl02Dialog");
        Dialog<MessageGirl02Dialog>("WhatsNewDialog");
        // The agreement's info list is built under the agreement dialog's own transform, with keys
        // starting INFO_AGREEMENT_.
        InfoList("Agreement", Dialog<MessageGirl02Dialog>("AgreementDialog").transform, "INFO_AGREEMENT_");
        MercHireDialog hire = Dialog<MercHireDialog>("MercHireDialog");
        hire.noSquadText.gameObject.SetActive(false);
        hire.timeoutText.gameObject.SetActive(false);
        // The server row prefab gets a text mesh and is handed to the ServerSelectController found
        // among the dialog's children.
        tk2dUIItem serverRow = Engine.Prefab<tk2dUIItem>("ServerRow");
        serverRow.gameObject.AddComponent<tk2dTextMesh>();
        Dialog<ServerSelectDailog>("ServerSelectDialog").GetComponentInChildren<ServerSelectController>().rowPrefab = serverRow;

        Engine.Build<SocketServer>("SocketServer");
        Engine.Build<Sounds>("Sounds").clips.Add(new AudioClip("swipe"));
        Engine.Build<MenuNotEnoughMoney>("MenuNotEnoughMoney");
        // Menus stays inactive while the rating, profile and squad menus are built under it and
        // while the navigator's currentmenu is set. In Unity, children of an inactive object get
        // Awake and OnEnable only when it is activated, and that happens here only once everything
        // is wired.
        var menus = new GameObject("Menus");
        menus.SetActive(false);
        MenuRating ratingMenu = RatingMenu(menus.transform);
        // The profile and squad menus stay inactive, so after activation only the rating menu
        // shows.
        Engine.Build<ProfileMenuElement>("ProfileMenu", menus.transform).gameObject.SetActive(false);
        Engine.Build<MenuSquad>("SquadMenu", menus.transform).gameObject.SetActive(false);
        Engine.Build<MenuNavigator>("MenuNavigator").currentmenu = ratingMenu.GetComponent<MenuElements>();
        menus.SetActive(true);

        SearchFriends searchFriends = Button<SearchFriends>("SearchFriends");
        FriendsSearchDialog friendsDialog = Engine.Prefab<FriendsSearchDialog>("FriendsSearchDialog");
        // The search dialog's error text starts with its renderer off, and the dialog is given to
        // SearchFriends as its prefab.
        friendsDialog.errormesh.GetComponent<Renderer>().enabled = false;
        friendsDialog.focusPosition = new Vector3(0f, 200f, 0f);
        searchFriends.prefab = friendsDialog.gameObject;
        Button<SearchSquad>("SearchSquad");
        Button<ResetCacheButton>("ResetCache");
        // The reset button gets a ConfirmDialog prefab as its confirmDialogPrefab.
        Button<ResetProgressButton>("ResetProgress").confirmDialogPrefab = Engine.Prefab<ConfirmDialog>("ConfirmDialog").gameObject;
        Engine.Build<SensitivityController>("Sensitivity").bar.scrollBarLength = 400f;
        // The credits list sits at the root, with no parent.
        InfoList("Credits", null, "INFO_CREDITS_");
        Engine.Build<GameAgreement>("GameAgreement");
        Engine.Build<WhatsNew>("WhatsNew");
        // Both dialogs are placed at the dialog camera's centerPosition; the bid dialog's
        // crystalsMin is 10.
        Engine.Build<TerritoryBidDialog>("TerritoryBidDialog", dialogCamera.centerPosition).crystalsMin = 10;
        Engine.Build<TransferGiftDialog>("TransferGiftDialog", dialogCamera.centerPosition);
        // RewardPair is given one other pair, a bare object named RewardPair2.
        Engine.Build<RewardPair>("RewardPair").otherRewardPairs = new[] { new GameObject("RewardPair2") };
        Engine.Build<GrayButton>("GrayButton");
        Engine.Build<GUIAlign>("GUIAlign");
        Engine.Build<GUIAlignToParent>("GUIAlignToParent");
        Engine.Build<GUIAlignWithAnchor>("GUIAlignWithAnchor");
        Engine.Build<GUIAlignWithAnchor2>("GUIAlignWithAnchor2");
        Engine.Build<SceneNameControl>("SceneNameControl");
        Engine.Build<WeaponAnimationControl>("WeaponAnimationControl").casePrefab = Engine.Prefab<Renderer>("Case").gameObject;
        Engine.Build<RifleAnimationCallbacks>("Rifle");
    }

    private static T Dialog<T>(string name) where T : DialogBasic
    {
        // Engine.AddResource stores the prefab under the same name the scripts load, so loading
        // "MercHireDialog" yields this object.
        T dialog = Engine.Prefab<T>(name);
        Engine.AddResource(name, dialog.gameObject);
        return dialog;
    }

    private static T Button<T>(string name) where T : MonoBehaviour
    {
        T button = Engine.Build<T>(name);
        // Each button gets a tk2dUIItem, which the click, down and up commands look up.
        button.gameObject.AddComponent<tk2dUIItem>();
        return button;
    }

    /// <summary>
    /// A scrolling list of the lines PREFIX1, PREFIX2...: the first row of its content is the
    /// template.
    /// </summary>
    private static void InfoList(string name, Transform parent, string prefix)
    {
        InfoMenu info = Engine.Build<InfoMenu>(name, parent);
        info.LocalizationPrefix = prefix;
        // The header key is the prefix plus HEADER, for example INFO_CREDITS_HEADER.
        info.headerIndex = prefix + "HEADER";
        info.header.gameObject.AddComponent<LocalizationTextMesh>();
        // One CreditsElement named row goes into the scroll area's content container.
        Engine.Build<CreditsElement>("row", info.scrollablearea.contentContainer.transform);
    }

    private static MenuRating RatingMenu(Transform parent)
    {
        MenuRating menu = Engine.Build<MenuRating>("RatingMenu", parent);
        menu.gameObject.AddComponent<MenuElements>();
        // The three row prefabs are prepared once and shared by every page.
        GameObject playerRow = Row(Engine.Prefab<RatingPlayerRow>("RatingPlayerRow"));
        GameObject cupRow = Row(Engine.Prefab<RatingCupRow>("RatingCupRow"));
        GameObject squadRow = Row(Engine.Prefab<RatingSquadRow>("RatingSquadRow"));
        // Each entry splits at its space into type and area: "squad findOpen" builds page
        // squad_findOpen with type squad and area findOpen. Enum.Parse is case-sensitive and
        // throws on a name that is not in the enum.
        foreach (string[] pair in pages.Select(p => p.Split(' ')))
        {
            MenuRatingPersonal page = Engine.Build<MenuRatingPersonal>(pair[0] + "_" + pair[1], menu.transform);
            page.type = Enum.Parse<MenuRatingPersonal.Type>(pair[0]);
            page.area = Enum.Parse<MenuRatingPersonal.Areas>(pair[1]);
            page.ratingrowprefab = playerRow;
            page.cupratingrowprefab = cupRow;
            page.squadratingrowprefab = squadRow;
            // Each page's own my-rating rows get the same preparation as the shared prefabs.
            Row(page.myrating);
            Row(page.myratingcup);
            Row(page.myratingsquad);
            // Each page gets a preview child whose renderer starts off.
            Engine.Build<PreviewMenuFill>("preview", page.transform).GetComponent<Renderer>().enabled = false;
            // menu.elements is empty only before the first page is added, so only the first page,
            // personal week, starts active.
            page.gameObject.SetActive(menu.elements.Count == 0);
            menu.elements.Add(page.gameObject);
        }
        RatingsMenuSwitchControl arrows = Engine.Build<RatingsMenuSwitchControl>("Arrows", menu.transform);
        arrows.fadeTime = 0.5f;
        foreach (tk2dUIItem arrow in new[] { arrows.leftBtn, arrows.rightBtn })
        {
            // Each arrow gets a BoxCollider and a child sprite.
            arrow.gameObject.AddComponent<BoxCollider>();
            Engine.Build<tk2dSprite>("sprite", arrow.transform);
        }
        return menu;
    }

    /// <summary>
    /// A rating row as its prefab has it: the highlight's sprites, a gold first place, the parts
    /// its data shows hidden, a contract's progress bar at its full width inside its progress.
    /// </summary>
    private static GameObject Row(Component row)
    {
        if (row is RatingPlayerRow playerRow)
        {
            // The progress bar is moved under the progress part and set to 300 by 20.
            playerRow.progressBar.transform.parent = playerRow.progress.transform;
            playerRow.progressBar.dimensions = new Vector2(300f, 20f);
        }
        // goodcolor is set by reflection because the three row types have only Component in
        // common. A row type without a public goodcolor field makes GetField give null, and this
        // line then throws.
        row.GetType().GetField("goodcolor").SetValue(row, new Color(1f, 0.8f, 0f));
        // Only direct children are matched, by exact name; deeper parts keep their state.
        foreach (Transform part in row.transform)
        {
            part.gameObject.SetActive(!hiddenRowParts.Contains(part.name));
            if (part.name == "fill" || part.name == "BlackBG")
            {
                // fill and BlackBG get tk2dSlicedSprite components, which RatingCupRow.Setup reads
                // to resize them.
                part.gameObject.AddComponent<tk2dSlicedSprite>();
            }
        }
        return row.gameObject;
    }
}
