/*
 * Hires the mercenary held in PlayerProfile, or prolongs an existing contract. With contract_id 0,
 * Start takes the hire path. SetHireContract checks the league's minimum time before the weekly
 * recalculation, then GetMyMercs either asks the server for the employer's mercs or checks the
 * contract cap at once. SetProlongContract switches to prolong mode, requests the merc's profile
 * and carries on in OnPlayerProfileReceived. Update recomputes total_cost every frame, and
 * OnHireMerc sends the hire or prolong request when the player has enough crystals. The static
 * lists in MercContractBtnControl record active and prolonged mercs across dialogs.
 */
using UnityEngine;
using System;
using System.Globalization;
using Sfs2X.Entities.Data;

public class MercHireDialog : DialogBasic {

    [SerializeField]
    private tk2dUIItem m_BackButton;
    [SerializeField]
    private tk2dCameraAnchor m_Anchor;

    public tk2dTextMesh header;
    public tk2dUIItem button;
    public GameObject buttonInactive;
    public tk2dTextMesh buttonText;
    public tk2dTextMesh pointsText;
    public tk2dTextMesh costText;
    public tk2dUIToggleButton cupOptionTrigger;
    public tk2dTextMesh commissionText;
    public GameObject contentGO;
    public GameObject loadingGO;
    public tk2dTextMesh timeoutText;
    public tk2dTextMesh noSquadText;
    /// <summary>
    /// Nonzero means prolong mode; it also decides whether OnDestroy removes the profile handler.
    /// </summary>
    public int contract_id = 0;
    public int contract_merc_id = 0;
    /// <summary>
    /// Set only by SetProlongContract; it adds the squad cup commission even while the toggle is
    /// hidden.
    /// </summary>
    private bool is_cup_enabled = false;
    private int points;
    private int total_cost;
    private Action onProlongOk;
    private NumberFormatInfo numberFormatInfo;

    void Awake()
    {
        this.m_BackButton.gameObject.SetActive(true);
        this.m_BackButton.OnClick += delegate {
            this.Hide();
            this.m_BackButton.gameObject.SetActive(false);
        };

        button.OnClick += OnHireMerc;
        // Added here and removed in OnDestroy, so the shared server link stops calling this dialog
        // once it is gone.
        SocketServerLink.Instance.OnGetMyMercs += OnGetMyMercs;
        cupOptionTrigger.OnToggle += OnToggle;
    }

    private void OnToggle(tk2dUIToggleButton obj)
    {
        noSquadText.gameObject.SetActive(false);
        commissionText.gameObject.SetActive(true);
    }

    void OnDestroy()
    {
        if (this.contract_id != 0)
        {
            // Removed only when contract_id is nonzero, matching the subscription made in
            // SetProlongContract.
            SocketServerLink.Instance.OnPlayerProfileReceived -= OnPlayerProfileReceived;
        }
        SocketServerLink.Instance.OnGetMyMercs -= OnGetMyMercs;
        cupOptionTrigger.OnToggle -= OnToggle;
    }

    private void OnGetMyMercs(ISFSArray ratingarray)
    {
        loadingGO.SetActive(false);
        contentGO.SetActive(true);
        button.gameObject.SetActive(true);
        
        // Adds each successful merc_id not already listed, so repeated responses do not create
        // duplicates.
        for (int i = 0, imax = ratingarray.Size(); i < imax; i++)
        {
            ISFSObject currarrayItem = ratingarray.GetSFSObject(i);
            if (currarrayItem.GetInt("result") == (int)ServerData.ServerDataResults.RESULT_SUCCESS
                && !MercContractBtnControl.my_active_mercs.Contains(currarrayItem.GetInt("merc_id")))
            {
                MercContractBtnControl.my_active_mercs.Add(currarrayItem.GetInt("merc_id"));
            }
        }
        MaxContractsCheck();
    }

    private void GetMyMercs()
    {
        // Asks the server only when no timeout message is showing, the user is an employer and the
        // local list is empty; otherwise the cap is checked against the list as it stands.
        if (!timeoutText.gameObject.activeSelf && SAUser.is_employer && MercContractBtnControl.my_active_mercs.Count == 0)
        {
            contentGO.SetActive(false);
            button.gameObject.SetActive(false);
            loadingGO.SetActive(true);
            SocketServerLink.Instance.MercGetMercs();
        }
        else
        {
            MaxContractsCheck();
        }
    }

    public void SetProlongContract(int contractID, int mercID, int squadCupOpt, Action prolongHandler)
    {
        contract_id = contractID;
        contract_merc_id = mercID;
        // Any nonzero option value counts as enabled.
        is_cup_enabled = squadCupOpt != 0;
        onProlongOk = prolongHandler;
        header.text = Localization.GetTranslationForWord(Localization.GetWord("MERC_PROLONG_HEADER"));
        buttonText.text = Localization.GetTranslationForWord(Localization.GetWord("MERC_PROLONG_BUTTON"));
        // Subscribed before the request is sent so the reply is handled when it arrives.
        SocketServerLink.Instance.OnPlayerProfileReceived += OnPlayerProfileReceived;
        SocketServerLink.Instance.GetPlayerProfile(contract_merc_id);
        contentGO.SetActive(false);
        loadingGO.SetActive(true);
    }

    private void OnPlayerProfileReceived()
    {
        if (PlayerProfile.is_merc_active)
        {
            MinTimeCheck(PlayerProfile.merc_league);
        }
        else
        {
            MercIsOut();
        }
        
        // In prolong mode the toggle mirrors the contract's existing cup option and is then
        // hidden, so it cannot be changed.
        if (is_cup_enabled)
        {
            cupOptionTrigger.IsOn = true;
        }
        else
        {
            cupOptionTrigger.IsOn = false;
        }
        cupOptionTrigger.uiItem.gameObject.SetActive(false);
    }

    private void SetHireContract()
    {
        MinTimeCheck(PlayerProfile.merc_league);
        // Points come from the league table indexed by the merc's league.
        points = ServerData.merc_leagues[PlayerProfile.merc_league].points;
        pointsText.text = points.ToString("n", numberFormatInfo);
        
        header.text = Localization.GetTranslationForWord(Localization.GetWord("MERC_HIRE_HEADER"));
        buttonText.text = Localization.GetTranslationForWord(Localization.GetWord("MERC_HIRE_BUTTON"));

        if (SAUser.squad_id != 0)
        {
            cupOptionTrigger.uiItem.gameObject.SetActive(true);
        }
        else
        {
            cupOptionTrigger.uiItem.gameObject.SetActive(false);
        }

        cupOptionTrigger.IsOn = false;
    }

    public override void Start()
    {
        base.Start();

        this.m_Anchor.AnchorCamera = this.dialogCamera.GetComponent<Camera>();
        // Cloned so the separator can be changed; this gives a space group separator and no
        // decimals, e.g. 1234567 shows as "1 234 567".
        numberFormatInfo = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
        numberFormatInfo.NumberGroupSeparator = " ";
        numberFormatInfo.NumberDecimalDigits = 0;
        // SetProlongContract must be called before Start for prolong mode; otherwise Start sets up
        // a hire.
        if (this.contract_id == 0)
        {
            SetHireContract();
        }
    }

    private void MercIsOut()
    {
        loadingGO.SetActive(false);
        button.gameObject.SetActive(false);
        timeoutText.gameObject.SetActive(true);
        timeoutText.text = Localization.GetTranslationForWord(Localization.GetWord("MERC_IS_OUT_MESSAGE"));
    }

    private void MaxContractsCheck()
    {
        if (MercContractBtnControl.my_active_mercs.Count < ServerData.MAX_CONTRACTS_PER_EMPLOYER)
        {
            contentGO.SetActive(true);
            button.gameObject.SetActive(true);
            timeoutText.gameObject.SetActive(false);
        }
        else
        {
            contentGO.SetActive(false);
            button.gameObject.SetActive(false);
            timeoutText.gameObject.SetActive(true);
            timeoutText.text = Localization.GetTranslationForWord(Localization.GetWord("MERC_MAX_CONTRACTS_MESSAGE"));
        }
    }

    private void MinTimeCheck(int league_index)
    {
        loadingGO.SetActive(false);
        int currtime = Util.GetUTCUnixTimeSecsLikeInt();
        // 604800 is the number of seconds in a week. The modulo gives the seconds since the last
        // weekly boundary, shifted by RATING_RECALC_DAY days and RESTART_TIME_UTC hours, and
        // subtracting it from currtime gives that boundary.
        int cal = currtime - (currtime - (86400 * ServerData.RATING_RECALC_DAY) - (ServerData.RESTART_TIME_UTC * 3600)) % 604800;
        int next_recalc_start_time = cal + 604800;
        double time_till_recalc = next_recalc_start_time - currtime;
        // Hours left until the next boundary, rounded down, e.g. 100000 seconds gives 27.
        double time_till_recalc_h = Math.Floor(time_till_recalc / 60 / 60);
        // Allowed only if the league's min_time fits in the hours left, e.g. min_time 24 with 27
        // hours left passes.
        if (ServerData.merc_leagues[league_index].min_time <= time_till_recalc_h)
        {
            contentGO.SetActive(true);
            button.gameObject.SetActive(true);
            timeoutText.gameObject.SetActive(false);
            // The contract cap applies only to new hires, not to prolongations.
            if (contract_id == 0)
            {
                GetMyMercs();
            }
        }
        else
        {
            contentGO.SetActive(false);
            button.gameObject.SetActive(false);
            timeoutText.gameObject.SetActive(true);
            timeoutText.text = Localization.GetTranslationForWord(Localization.GetWord("MERC_HIRE_TIMEOUT_MESSAGE"));
        }
    }

    public void OnCalcTotalPrice()
    {
        int commission = 0;
        commissionText.text = string.Empty;
        // Commission is a percentage: the cup option adds MERC_SQUAD_CUP, each title step the merc
        // is above the player adds MERC_RANK_DIFF, and prolonging adds MERC_AUTO_PROLONG.
        if (cupOptionTrigger.IsOn || is_cup_enabled)
        {
            commission += ServerData.MERC_SQUAD_CUP;
        }
        if (Title.GetImageIndex(PlayerProfile.rankpoints) > Title.GetImageIndex(Rankpoints.Value))
        {
            commission += ServerData.MERC_RANK_DIFF * (Title.GetImageIndex(PlayerProfile.rankpoints) - Title.GetImageIndex(Rankpoints.Value));
            // commissionText is cleared on each call and refilled only with the low-rank notice.
            commissionText.text += Localization.GetTranslationForWord(Localization.GetWord("MERC_HIRE_LOWRANK_COMMISSION"));
        }
        if (this.contract_id != 0)
        {
            commission += ServerData.MERC_AUTO_PROLONG;
        }
        int cost = ServerData.merc_leagues[PlayerProfile.merc_league].cost;
        // Integer maths truncates: cost 150 with 15% commission gives 150 × 115 / 100 = 172.
        total_cost = cost * (100 + commission) / 100;
        costText.text = total_cost.ToString("n", numberFormatInfo);
    }

    private void OnHireMerc()
    {
        // Choosing the cup option without a squad shows the no-squad message instead of hiring;
        // toggling again brings back the commission text.
        if (cupOptionTrigger.IsOn && PlayerProfile.squad_id == 0)
        {
            commissionText.gameObject.SetActive(false);
            noSquadText.text = Localization.GetTranslationForWord(Localization.GetWord("MERC_IS_NO_SQUAD_MESSAGE"));
            noSquadText.gameObject.SetActive(true);
        }
        else if (Money.Cry >= total_cost)
        {
            if (this.contract_id != 0)
            {
                SocketServerLink.Instance.MercProlongContract(this.contract_id);
                if (onProlongOk != null)
                {
                    onProlongOk();
                }
                // Records the contract as prolonged in the shared list.
                MercContractBtnControl.prolonged_contracts.Add(contract_id);
            }
            else
            {
                if (!SAUser.is_employer)
                {
                    SAUser.is_employer = true;
                }
                SocketServerLink.Instance.MercHire(PlayerProfile.user_id, this.cupOptionTrigger.IsOn);
                // The hired merc joins the local list, so later cap checks count it without
                // another server request.
                MercContractBtnControl.my_active_mercs.Add(PlayerProfile.user_id);
            }
            SetHided();
        }
        else
        {
            // Too few crystals opens the shortage notice and closes this dialog.
            MenuNotEnoughMoney.Instance.NotEnoughCrystals();
            Hide();
        }
    }

    protected override void Update()
    {
        base.Update();

        // Recomputed every frame so toggle changes show in the price at once.
        OnCalcTotalPrice();
    }

    public override void Show()
    {
        base.Show();
    }

    public override void SetShowed()
    {
        this.m_BackButton.gameObject.SetActive(true);
        base.SetShowed();
    }
}
