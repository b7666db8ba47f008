using UnityEngine;

/// <summary>
/// Switches a button sprite between its active and inactive look.
/// </summary>
public class GrayButton : MonoBehaviour
{
    public tk2dBaseSprite sprite;

    private bool mGrayed;

	// Use this for initialization
	void Start () {
	}

    public bool grayed
    {
        get
        {
            return mGrayed;
        }
        set
        {
            mGrayed = value;
            // Grayed gives the inactive look "btn_unactive"; not grayed gives "BtnOrange".
            if (value)
            {
                sprite.SetSprite(sprite.GetSpriteIdByName("btn_unactive"));
            }
            else 
            {
                sprite.SetSprite(sprite.GetSpriteIdByName("BtnOrange"));
            }
        }
    }
}
