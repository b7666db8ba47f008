// Stand-in for the 2D UI toolkit's input items (outside code, not available here).
using System;
using UnityEngine;

/// <summary>
/// Imitates the toolkit's input items. Simulated presses raise events only while the object is
/// active in the hierarchy, a text input clips to its maximum length, and a toggle flips on each
/// click.
/// </summary>
public class tk2dUIItem : MonoBehaviour
{
    public event Action OnClick;
    public event Action OnDown;
    public event Action OnUp;
    public event Action OnRelease;

    /// <summary>Host input: a touch goes down on the item.</summary>
    public void SimulateDown()
    {
        if (gameObject.activeInHierarchy)
        {
            OnDown?.Invoke();
        }
    }

    public void SimulateUp()
    {
        if (gameObject.activeInHierarchy)
        {
            OnUp?.Invoke();
            OnClick?.Invoke();
            OnRelease?.Invoke();
        }
    }

    public void SimulateClick()
    {
        SimulateDown();
        SimulateUp();
    }
}

public class tk2dUITextInput : MonoBehaviour
{
    public int maxCharacterLength;

    [SerializeField] private string _text = "";

    public string Text
    {
        get { return _text; }
        set
        {
            string t = value ?? "";
            _text = maxCharacterLength > 0 && t.Length > maxCharacterLength ? t.Substring(0, maxCharacterLength) : t;
        }
    }

    public bool IsFocus { get; set; }
}

public class tk2dUIToggleButton : MonoBehaviour
{
    public tk2dUIItem uiItem;

    [SerializeField] private bool _isOn;

    public event Action<tk2dUIToggleButton> OnToggle;

    public bool IsOn
    {
        get { return _isOn; }
        set
        {
            if (_isOn != value)
            {
                _isOn = value;
                OnToggle?.Invoke(this);
            }
        }
    }

    private void OnEnable()
    {
        if (uiItem != null)
        {
            uiItem.OnClick += Flip;
        }
    }

    private void OnDisable()
    {
        if (uiItem != null)
        {
            uiItem.OnClick -= Flip;
        }
    }

    private void Flip()
    {
        IsOn = !IsOn;
    }
}
