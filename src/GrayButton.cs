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
            // Note the mapping: grayed true gives "BtnOrange", false gives "btn_unactive".
            if (!value)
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
