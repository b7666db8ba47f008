/*
 * A dialog for gifting dollars and crystals. Start shows each currency's available amount as the
 * lower of the balance and the gift allowance. On touch screens the dialog moves while either
 * input has focus. CheckEnteredNumber fills empty fields with "0" and requires both fields to
 * parse. It rejects negative amounts and any amount over a limit, showing a localized error and
 * returning false; otherwise it clears the error and returns true.
 */
using UnityEngine;

public class TransferGiftDialog : DialogBasic
{
    [SerializeField]
    private tk2dUIItem m_BackButton;

    [SerializeField]
    private tk2dCameraAnchor m_Anchor;

    public tk2dUIItem button;

    public tk2dUITextInput dollarsInput;

    public tk2dUITextInput crystalsInput;

    public tk2dTextMesh dollarsText;
    public tk2dTextMesh crystalsText;
    public tk2dTextMesh errormesh;

    public Vector3 focusPosition;

    private Vector3 startPosition;

    /// <summary>
    /// Caps the character count of both inputs.
    /// </summary>
    public int maxNicknameLength = 10;

    protected override void Update()
    {
        base.Update();

        if (SniperArena.inputType == SniperArena.InputType.TOUCH_SCREEN)
        {
            // Focus on either input moves the dialog by the same offset.
            if (dollarsInput.IsFocus || crystalsInput.IsFocus)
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

        dollarsInput.maxCharacterLength = maxNicknameLength;
        crystalsInput.maxCharacterLength = maxNicknameLength;
        startPosition = dialog.transform.localPosition;

        this.m_Anchor.AnchorCamera = this.dialogCamera.GetComponent<Camera>();

        // Example: 500 dollars held and a gift_dollars allowance of 200 shows 200 after the
        // translated label.
        dollarsText.text = Localization.GetTranslationForWord(Localization.GetWord("DOLLARS")) + ": " + Mathf.Min(Money.Dollars, SAUser.gift_dollars);
        dollarsText.Commit();
        crystalsText.text = Localization.GetTranslationForWord(Localization.GetWord("CRYSTALS")) + ": " + Mathf.Min(Money.Cry, SAUser.gift_crystals);
        crystalsText.Commit();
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

    void EnableButton(bool enabled)
    {
    }

    void FixedUpdate()
    {
        // Input is polled only while the dialog is fully shown.
        if (this.state == DialogBasic.State.SHOWN)
        {
            int number;
            if (dollarsInput.Text.Length > 0 && int.TryParse(dollarsInput.Text, out number))
                EnableButton(true);
            else
                EnableButton(false);

            if (crystalsInput.Text.Length > 0 && int.TryParse(crystalsInput.Text, out number))
                EnableButton(true);
            else
                EnableButton(false);
        }
    }

    public bool CheckEnteredNumber()
    {

        if (dollarsInput.Text.Length == 0)
        {
            // Empty means zero, so gifting just one currency is allowed.
            dollarsInput.Text = "0";
        }

        if (crystalsInput.Text.Length == 0)
        {
            crystalsInput.Text = "0";
        }

        int number;
        // Text such as "12a", or a value beyond Int32, fails here with the same message for either
        // field.
        if (!int.TryParse(dollarsInput.Text, out number))
        {
            SetError("GIFT_ERROR_NOT_NUMBER");
            return false;
        }

        if (!int.TryParse(crystalsInput.Text, out number))
        {
            SetError("GIFT_ERROR_NOT_NUMBER");
            return false;
        }

        // Each amount must be at least 0 and fit both the gift limit and the current balance;
        // breaking any of these limits rejects the whole transfer.
        if (int.Parse(dollarsInput.Text) > SAUser.gift_dollars || int.Parse(crystalsInput.Text) > SAUser.gift_crystals ||
		    int.Parse(dollarsInput.Text) > Money.Dollars || int.Parse(crystalsInput.Text) > Money.Cry ||
		    int.Parse(dollarsInput.Text) < 0 || int.Parse(crystalsInput.Text) < 0)
        {
            // All limit failures share one message, so which field broke the limit is not shown.
            SetError("GIFT_ERROR");
            return false;
        }

        OffError();
        return true;
    }

}
