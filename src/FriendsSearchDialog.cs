/*
 * A dialog where the player types a numeric user ID. On touch screens, the dialog moves by
 * focusPosition while the input has focus. It returns to the position captured in Start when focus
 * leaves. CheckEnteredNumber checks the text and returns whether it parses as an int. It shows a
 * localized message through SetError on failure or hides it through OffError on success. The back
 * button is hidden during Show and appears in SetShowed; clicking it hides both the dialog and the
 * button.
 */
using UnityEngine;

public class FriendsSearchDialog : DialogBasic
{
    [SerializeField]
    private tk2dUIItem m_BackButton;

    [SerializeField]
    private tk2dCameraAnchor m_Anchor;

    public tk2dUIItem button;

    public tk2dUITextInput UserInput;
    public tk2dTextMesh errormesh;

    /// <summary>
    /// An offset added to startPosition while the input is focused, not an absolute position.
    /// </summary>
    public Vector3 focusPosition;

    private Vector3 startPosition;

    public int maxNicknameLength = 10;

    protected override void Update()
    {
        base.Update();

        if (SniperArena.inputType == SniperArena.InputType.TOUCH_SCREEN)
        {
            if (UserInput.IsFocus)
            {
                // Worked out each frame from startPosition, so the shift never builds up over
                // frames.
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

        UserInput.maxCharacterLength = maxNicknameLength;
        // Captured once; every touch-screen Update offsets from this value.
        startPosition = dialog.transform.localPosition;

        this.m_Anchor.AnchorCamera = this.dialogCamera.GetComponent<Camera>();
    }

    public void SetError(string textkey)
    {
        errormesh.GetComponent<Renderer>().enabled = true;
        // The key is first resolved through GetWord and then translated, so callers pass the key,
        // not display text.
        errormesh.text = Localization.GetTranslationForWord(Localization.GetWord(textkey));
        errormesh.Commit();
    }

    public void OffError()
    {
        errormesh.GetComponent<Renderer>().enabled = false;
        errormesh.text = string.Empty;
        errormesh.Commit();
    }

    private void Awake()
    {
        this.m_BackButton.OnClick += delegate {
            this.Hide();
            this.m_BackButton.gameObject.SetActive(false);
        };
    }

    public override void Show()
    {
        this.m_BackButton.gameObject.SetActive(false);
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
        if (this.state == DialogBasic.State.SHOWN)
        {
            int number;
            if (UserInput.Text.Length > 0 &&
                int.TryParse(UserInput.Text, out number))
            {
                EnableButton(true);
            }
            else
            {
                EnableButton(false);
            }
        }
    }

    public bool CheckEnteredNumber()
    {
        // Empty text is tested first so it gets its own message rather than the not-a-number one.
        if (UserInput.Text.Length == 0)
        {
            SetError("USER_ID_ERROR_EMPTY");
            return false;
        }

        int number;
        // TryParse also fails for values outside the Int32 range, such as "99999999999", and these
        // get the not-a-number message; a signed value such as "-5" parses and passes.
        if (!int.TryParse(UserInput.Text, out number))
        {
            SetError("USER_ID_ERROR_NOT_NUMBER");
            return false;
        }

        OffError();
        return true;
    }

}
