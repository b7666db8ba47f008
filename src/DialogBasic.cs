using System;
using UnityEngine;

/// <summary>
/// Base of every dialog: Show makes it shown on the next frame, Hide makes it hidden and destroyed.
/// </summary>
public class DialogBasic : MonoBehaviour
{
    public enum State
    {
        HIDDEN,
        SHOWING,
        SHOWN,
        HIDING,
    }

    public const int priorityAgreementDialog = 100;

    /// <summary>
    /// The panel that the touch-screen dialogs shift while a field has focus.
    /// </summary>
    public GameObject dialog;

    public int priority;

    public State state = State.HIDDEN;

    protected DialogCamera dialogCamera;

    public event Action OnDialogOpened;

    public virtual void Start()
    {
        dialogCamera = DialogCamera.Instance;
    }

    protected virtual void Update()
    {
        if (state == State.SHOWING)
        {
            SetShowed();
        }
        else if (state == State.HIDING)
        {
            SetHided();
        }
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
        state = State.SHOWING;
    }

    public virtual void Hide()
    {
        state = State.HIDING;
    }

    public virtual void SetShowed()
    {
        state = State.SHOWN;
        if (OnDialogOpened != null)
        {
            OnDialogOpened();
        }
    }

    public virtual void SetHided()
    {
        state = State.HIDDEN;
        Destroy(gameObject);
    }
}
