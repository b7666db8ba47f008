using UnityEngine;

/// <summary>
/// Switches between the menu screens.
/// </summary>
public class MenuNavigator : MonoBehaviour
{
    public MenuElements currentmenu;

    public void SetNextmenu(MenuElements el)
    {
        currentmenu.gameObject.SetActive(false);
        el.gameObject.SetActive(true);
        currentmenu = el;
    }
}
