// Stand-in for the 2D UI toolkit's scrollable area and scrollbar (outside code, not available here).
using System;
using UnityEngine;

/// <summary>
/// Imitates a scroll area and scrollbar. Values clamp to 0..1, and the area lifts its content by
/// the value times the length that overflows the visible area.
/// </summary>
public class tk2dUIScrollableArea : MonoBehaviour
{
    public GameObject contentContainer;
    public tk2dUIItem backgroundUIItem;
    public float VisibleAreaLength = 600f;

    [SerializeField] private float _contentLength;
    [SerializeField] private float _value;

    public event Action<tk2dUIScrollableArea> OnScroll;

    public float ContentLength
    {
        get { return _contentLength; }
        set
        {
            _contentLength = value;
            MoveContent();
        }
    }

    /// <summary>0..1; the host setting it is a drag.</summary>
    public float Value
    {
        get { return _value; }
        set
        {
            SetScrollPercentWithoutEvent(value);
            OnScroll?.Invoke(this);
        }
    }

    public void SetScrollPercentWithoutEvent(float percent)
    {
        _value = Math.Max(0f, Math.Min(1f, percent));
        MoveContent();
    }

    public float MeasureContentLength()
    {
        float length = 0f;
        if (contentContainer != null)
        {
            foreach (Transform child in contentContainer.transform)
            {
                length = Math.Max(length, -child.localPosition.y);
            }
        }
        return length;
    }

    private void MoveContent()
    {
        if (contentContainer != null)
        {
            Vector3 p = contentContainer.transform.localPosition;
            p.y = _value * Math.Max(0f, _contentLength - VisibleAreaLength);
            contentContainer.transform.localPosition = p;
        }
    }
}

public class tk2dUIScrollbar : MonoBehaviour
{
    public float scrollBarLength;
    public tk2dUIItem thumbBtn;

    [SerializeField] private float _value;

    public event Action<tk2dUIScrollbar> OnScroll;

    public float Value
    {
        get { return _value; }
        set
        {
            _value = Math.Max(0f, Math.Min(1f, value));
            OnScroll?.Invoke(this);
        }
    }
}
