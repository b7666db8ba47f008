/*
 * Handles the left and right arrows that page through the rating menu owned by the parent
 * MenuRating. Pressing an arrow makes the fill of the first or third menu element visible. On the
 * first press it also records both arrows' resting positions. Releasing an arrow asks the menu to
 * Move and plays a swipe sound. Off hides and disables the arrows and returns them to those
 * positions. On re-enables them and runs a coroutine that fades them in and slides them back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RatingsMenuSwitchControl : MonoBehaviour {
	public tk2dUIItem leftBtn;
	public tk2dUIItem rightBtn;
	
	public float fadeTime;

	MenuRating previewMenuElements;

	tk2dSprite leftSprite;
	tk2dSprite rightSprite;
	
	List<GameObject> elements;

	bool Init;
	/// <summary>
	/// Holds the resting local positions of the left and right arrows. They are captured on the
	/// first press, or by Off before any press.
	/// </summary>
	Vector3[] startPositions = new Vector3[2];
	/// <summary>
	/// SmoothDamp velocities, kept between frames and between runs of Showing.
	/// </summary>
	float[] velo = new float[2];
	Vector3[] veloV3 = new Vector3[2];

	// Use this for initialization
	void Start () {
		previewMenuElements = transform.parent.GetComponent<MenuRating>();

		leftBtn.OnDown += OnLeftBtnDown;
		rightBtn.OnDown += OnRightBtnDown;

		leftBtn.OnUp += OnLeftBtnUp;
		rightBtn.OnUp += OnRightBtnUp;

		leftSprite = leftBtn.GetComponentInChildren<tk2dSprite>();
		rightSprite = rightBtn.GetComponentInChildren<tk2dSprite>();
	}

	void OnLeftBtnDown() {
		elements = previewMenuElements.GetElements();
		// The left arrow uses elements[0] and the right arrow uses elements[2], so GetElements
		// must return at least three elements.
		elements[0].GetComponentInChildren<PreviewMenuFill>().GetComponent<Renderer>().enabled = true;
		if (!Init) {
			startPositions[0] = leftBtn.transform.localPosition;
			startPositions[1] = rightBtn.transform.localPosition;
			
			Init = true;
		}
	}

	void OnLeftBtnUp () {
		previewMenuElements.Move(true);
		Sounds.menu.PlaySound("swipe");
	}

	void OnRightBtnDown() {
		elements = previewMenuElements.GetElements();
		elements[2].GetComponentInChildren<PreviewMenuFill>().GetComponent<Renderer>().enabled = true;
		if (!Init) {
			startPositions[0] = leftBtn.transform.localPosition;
			startPositions[1] = rightBtn.transform.localPosition;
			
			Init = true;
		}
	}

	void OnRightBtnUp () {
		previewMenuElements.Move(false);
		Sounds.menu.PlaySound("swipe");
	}

	void SetBtnsInvisible () {
		// Before the first press is recorded, the alpha is left untouched.
		if (Init) {
			leftSprite.color = new Color(leftSprite.color.r, leftSprite.color.g, leftSprite.color.b, 0f);
			rightSprite.color = new Color(rightSprite.color.r, rightSprite.color.g, rightSprite.color.b, 0f);
		}
	}

	bool allowPlay = true;

	public void Off () {
		
		allowPlay = false;
		SetBtnsInvisible();
		leftBtn.GetComponent<Collider>().enabled = false;
		rightBtn.GetComponent<Collider>().enabled = false;
		// When no positions are recorded, the current ones are stored. Init stays false, so a
		// later press records them again.
		if (!Init) {
			startPositions[0] = leftBtn.transform.localPosition;
			startPositions[1] = rightBtn.transform.localPosition;
		}
		else {
			leftBtn.transform.localPosition = startPositions[0];
			rightBtn.transform.localPosition = startPositions[1];
		}
	}

	public void On () {
		allowPlay = true;
		SetBtnsInvisible();
		leftBtn.GetComponent<Collider>().enabled = true;
		rightBtn.GetComponent<Collider>().enabled = true;
		StartCoroutine(Showing());
	}

	IEnumerator Showing () {
		// Each arrow starts 15 units toward the other and eases back to its stored position.
		Vector3 offset = new Vector3(15, 0, 0);
		leftBtn.transform.localPosition += offset;
		rightBtn.transform.localPosition -= offset;
		// The damping time is the time still remaining, so alpha and position converge as fadeTime
		// runs out. Off stops the loop through allowPlay.
		for (float i = 0; i < fadeTime; ) {
			if (!allowPlay) {
				break;
			}
			leftSprite.color = new Color(leftSprite.color.r, leftSprite.color.g, leftSprite.color.b, Mathf.SmoothDamp(leftSprite.color.a, 1, ref velo[0], fadeTime - i));
			rightSprite.color = new Color(rightSprite.color.r, rightSprite.color.g, rightSprite.color.b, Mathf.SmoothDamp(rightSprite.color.a, 1, ref velo[1], fadeTime - i));
			leftBtn.transform.localPosition = Vector3.SmoothDamp(leftBtn.transform.localPosition, startPositions[0], ref veloV3[0], fadeTime - i);
			rightBtn.transform.localPosition = Vector3.SmoothDamp(rightBtn.transform.localPosition, startPositions[1], ref veloV3[1], fadeTime - i);
			yield return 0;
			// i advances by each frame's duration after the frame, so the loop lasts about
			// fadeTime seconds.
			i += Time.deltaTime;
		}
		yield break;
	}

}
