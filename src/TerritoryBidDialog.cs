/*
 * A dialog for entering a crystal bid. It moves by focusPosition while the touch-screen input has
 * focus. CheckEnteredNumber returns one of three results. It returns 1 for an accepted bid and 0
 * for rejected input, with an error shown. It returns -1 when the bid exceeds the player's
 * crystals and leaves the error text unchanged, so the caller handles that case.
 */
using UnityEngine;

public class TerritoryBidDialog : DialogBasic
{
    [SerializeField]
    private tk2dUIItem m_BackButton;

    [SerializeField]
    private tk2dCameraAnchor m_Anchor;

    public tk2dUIItem button;

    public tk2dUITextInput crystalsInput;

    public tk2dTextMesh crystalsText;
    public tk2dTextMesh crystalsMinText;
    /// <summary>
    /// The lowest accepted bid; equal to crystalsMin passes.
    /// </summary>
    public int crystalsMin;
    public tk2dTextMesh errormesh;

    public Vector3 focusPosition;

    private Vector3 startPosition;

    /// <summary>
    /// Caps the character count of the crystals input.
    /// </summary>
    public int maxNicknameLength = 10;

    protected override void Update()
    {
        base.Update();

        if (SniperArena.inputType == SniperArena.InputType.TOUCH_SCREEN)
        {
            if (crystalsInput.IsFocus)
            {
                dialog.transform.localPosition = startPosition + focusPosition;
            }
            else
            {
                dialog.transform.localPosition = startPosition;
            }
        }
    }

    public override void Start()
    {
        base.Start();

        crystalsInput.maxCharacterLength = maxNicknameLength;
        startPosition = dialog.transform.localPosition;

        this.m_Anchor.AnchorCamera = this.dialogCamera.GetComponent<Camera>();
    }

    public void SetError(string textkey)
    {
        errormesh.GetComponent<Renderer>().enabled = true;
        errormesh.text = Localization.GetTranslationForWord(Localization.GetWord(textkey));
        errormesh.Commit();
    }

    public void OffError()
    {
        errormesh.GetComponent<Renderer>().enabled = false;
        errormesh.text = string.Empty;
        errormesh.Commit();
    }

    void Awake()
    {
        this.m_BackButton.gameObject.SetActive(true);
        m_BackButton.OnClick += delegate {
            this.Hide();
            this.m_BackButton.gameObject.SetActive(false);
        };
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
    public int CheckEnteredNumber()
    {

        if (crystalsInput.Text.Length == 0)
        {
            // Empty input becomes "0", so it is then judged against crystalsMin rather than
            // rejected as not a number.
            crystalsInput.Text = "0";
        }

        int number;
        if (!int.TryParse(crystalsInput.Text, out number))
        {
            SetError("GIFT_ERROR_NOT_NUMBER");
            return 0;
        }

        // The balance is checked before the minimum, so a bid above the player's crystals returns
        // -1 without reaching the minimum check.
        if (int.Parse(crystalsInput.Text) > Money.Cry)
        {
            return -1;
        }

        if (int.Parse(crystalsInput.Text) < crystalsMin)
        {
            SetError("TERRITORY_BID_ERROR_2");
            return 0;
        }

        // Clears any earlier error only on success.
        OffError();
        return 1;
    }
}
