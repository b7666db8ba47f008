/*
 * Publishes this scene's configured name to SniperArena.currentSceneName during Awake.
 */
using UnityEngine;

public class SceneNameControl : MonoBehaviour {
	public SniperArena.SceneNames sceneName;

	void Awake()
	{
		SniperArena.currentSceneName = sceneName;
	}
}
