using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rating pages, one shown at a time; the arrows move to the page before or after, wrapping.
/// </summary>
public class MenuRating : MonoBehaviour
{
    public static bool canPress = true;

    /// <summary>
    /// The pages; the active one is the current page.
    /// </summary>
    public List<GameObject> elements;

    /// <summary>
    /// The previous, current and next pages.
    /// </summary>
    public List<GameObject> GetElements()
    {
        int count = elements.Count;
        int current = elements.FindIndex(e => e.activeSelf);
        return new List<GameObject> { elements[(current + count - 1) % count], elements[current], elements[(current + 1) % count] };
    }

    public void Move(bool left)
    {
        List<GameObject> around = GetElements();
        RatingsMenuSwitchControl arrows = GetComponentInChildren<RatingsMenuSwitchControl>();
        arrows.Off();
        around[1].SetActive(false);
        around[left ? 0 : 2].SetActive(true);
        foreach (GameObject page in elements)
        {
            page.GetComponentInChildren<PreviewMenuFill>().GetComponent<Renderer>().enabled = false;
        }
        arrows.On();
    }
}
