using UnityEngine;

/// <summary>
/// The profile screen: asks for the profile of player whenever it is shown; its hire button
/// offers a contract to that player.
/// </summary>
public class ProfileMenuElement : MenuElements
{
    public static long player;

    public tk2dUIItem hireButton;

    private void Awake()
    {
        hireButton.OnClick += OnHire;
    }

    private void OnEnable()
    {
        SocketServerLink.Instance.GetPlayerProfile(player);
    }

    private void OnHire()
    {
        DialogCamera.Instance.CreateDailog<MercHireDialog>().Show();
    }
}
