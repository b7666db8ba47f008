using UnityEngine;

/// <summary>
/// Tells the player that a purchase needs more than they have.
/// </summary>
public class MenuNotEnoughMoney : MonoBehaviour
{
    public static MenuNotEnoughMoney Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void NotEnoughCrystals()
    {
        MessageGirl02Dialog message = DialogCamera.Instance.CreateDailog<MessageGirl02Dialog>();
        message.SetHeader(Localization.GetTranslationForWord(Localization.GetWord("NOT_ENOUGH_CRYSTALS_HEADER")));
        message.SetMessage(Localization.GetTranslationForWord(Localization.GetWord("NOT_ENOUGH_CRYSTALS")));
        message.Show();
    }
}
