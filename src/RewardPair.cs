/*
 * Shows a reward amount, or a pair of amounts for two VIP levels, on this object and hides every
 * object listed in otherRewardPairs.
 */
using UnityEngine;

public class RewardPair : MonoBehaviour {

	public tk2dTextMesh valueLbl;
	public GameObject[] otherRewardPairs;

	public tk2dTextMesh vip_status_1;
	public tk2dTextMesh vip_status_2;
	public tk2dTextMesh valueLbl_1;
	public tk2dTextMesh valueLbl_2;
	public GameObject vip_2;

	public void Show (int value)
	{
		valueLbl.text = value.ToString();
		foreach(GameObject go in otherRewardPairs)
		{
			go.SetActive(false);
		}
		this.gameObject.SetActive (true);
	}

	public void ShowVIP (int value1, int value2)
	{
		// The second level block is hidden when vip_status equals 10. For status 3, the labels
		// read the translated VIP word followed by 3 and 4.
		vip_2.gameObject.SetActive (SAUser.vip_status != 10);
		vip_status_1.text = Localization.GetTranslationForWord(Localization.GetWord("VIP")) + " " + SAUser.vip_status.ToString();
		vip_status_2.text = Localization.GetTranslationForWord(Localization.GetWord("VIP")) + " " + (SAUser.vip_status + 1).ToString();
		valueLbl_1.text = value1.ToString();
		valueLbl_2.text = value2.ToString();
		foreach (GameObject go in otherRewardPairs)
		{
			go.SetActive(false);
		}
		this.gameObject.SetActive (true);
	}
}
