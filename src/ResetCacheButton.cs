/*
 * Clears Unity's download cache on the sixth click of the attached button and on every click after
 * that.
 */
using UnityEngine;

public class ResetCacheButton : MonoBehaviour 
{
	int clicks = 0;
	// Use this for initialization
	void Start () 
	{
		GetComponent<tk2dUIItem>().OnClick += OnClick;
	}

	void OnClick()
	{
		if(clicks>= 5)
		{
			Caching.CleanCache();
			Debug.Log("Cleaning cache");
		}
		clicks++;
	}
}
