/*
 * Forwards DropCase calls to the WeaponAnimationControl found on the scene object of that name.
 */
using UnityEngine;

public class RifleAnimationCallbacks : MonoBehaviour {

	WeaponAnimationControl playerSetup;
	// Use this for initialization
	void Start () {
		GameObject playerSetupGO = GameObject.Find("WeaponAnimationControl");
		if(playerSetupGO == null) return;
		playerSetup = playerSetupGO.GetComponent<WeaponAnimationControl>();
	}

	public void DropCase()
	{
		// If Start found no such object, the lookup is retried on each call.
		if(playerSetup == null)
		{
			GameObject playerSetupGO = GameObject.Find("WeaponAnimationControl");
			playerSetup = playerSetupGO.GetComponent<WeaponAnimationControl>();
		}
		playerSetup.DropCase();
	}
}
