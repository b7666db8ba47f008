/*
 * On start, shows the agreement dialog at its agreement priority only when PlayerPrefs holds no
 * agreement value and the player name is still "PLAYER". This code itself writes nothing to
 * PlayerPrefs.
 */
using UnityEngine;

public class GameAgreement : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        string storedAgreement = PlayerPrefs.GetString(PlayerPrefsKeys.AGREEMENT);
        if (storedAgreement.Length == 0 && SAUser.PLAYER_NAME == "PLAYER")
        {
            var agreement = DialogCamera.Instance.CreateDailog<MessageGirl02Dialog>("AgreementDialog");
            agreement.priority = DialogBasic.priorityAgreementDialog;
            agreement.Show();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
