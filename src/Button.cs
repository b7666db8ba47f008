using System;
using UnityEngine;

/// <summary>
/// A button: a click on its item raises OnPressed.
/// </summary>
[RequireComponent(typeof(tk2dUIItem))]
public class Button : MonoBehaviour
{
    public event Action OnPressed;

    private void Awake()
    {
        GetComponent<tk2dUIItem>().OnClick += OnClick;
    }

    private void OnClick()
    {
        if (OnPressed != null)
        {
            OnPressed();
        }
    }
}
