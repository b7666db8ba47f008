/*
 * Builds an auto-scrolling list from localization keys. Start reads keys LocalizationPrefix + 1,
 * 2, … until one is missing and adds a Worker for each. It clones the first child of the scroll
 * content once per worker and fills each clone in OnPrepareCell. It then destroys that template.
 * Update advances the scroll each frame and jumps back to the top. Pressing the background pauses
 * this and releasing resumes it, and manual scrolling updates the shared scrollpose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InfoMenu : MonoBehaviour
{
	public List<Worker> workers;

	public tk2dUIScrollableArea scrollablearea;

	public tk2dTextMesh header;

	private float step = 80f;

	private float scrollpose;

	private float speed = 0.02f;

	public string LocalizationPrefix;

	public string headerIndex;

	private bool allowautoscroll = true;

	protected virtual void OnPrepareCell(CreditsElement newelement, int i)
	{
		// A role label is written only when it differs from the previous entry's, so a run of
		// entries with the same role shows it once; workers added in Start all have an empty role.
		if (i > 0)
		{
			if (this.workers[i].role != this.workers[i - 1].role)
			{
				LocalizationTextMesh roleTextMesh = newelement.role.gameObject.AddComponent<LocalizationTextMesh>();
				roleTextMesh.wordIndex = this.workers[i].role;
				if (this.LocalizationPrefix.Contains("INFO_AGREEMENT_"))
				{
					// Any prefix containing INFO_AGREEMENT_ forces English on both role and name
					// text.
					roleTextMesh.languageOverride = "en";
				}
			}
			else
			{
				newelement.role.text = string.Empty;
			}
		}
		else
		{
			LocalizationTextMesh roleTextMesh = newelement.role.gameObject.AddComponent<LocalizationTextMesh>();
			roleTextMesh.wordIndex = this.workers[i].role;
			if (this.LocalizationPrefix.Contains("INFO_AGREEMENT_"))
			{
				roleTextMesh.languageOverride = "en";
			}
		}
		LocalizationTextMesh nameTextMesh = newelement.peoplename.gameObject.AddComponent<LocalizationTextMesh>();
		nameTextMesh.wordIndex = this.workers[i].name;
		if (this.LocalizationPrefix.Contains("INFO_AGREEMENT_"))
		{
			nameTextMesh.languageOverride = "en";
		}
	}

	private void Start()
	{
		this.header.GetComponent<LocalizationTextMesh>().setWordIndex(this.headerIndex);
		// Numbering starts at 1 and stops at the first missing key, so keys _1, _2, _4 yield two
		// workers.
		for (int i = 1; Localization.GetWordUnsafe(this.LocalizationPrefix + i) != null; i++)
		{
			this.workers.Add(new Worker(string.Empty, this.LocalizationPrefix + i));
		}
		CreditsElement creditsElement = this.scrollablearea.contentContainer.transform.GetChild(0).GetComponent<CreditsElement>();
		if (creditsElement == null && SniperArena.APP_DEBUGMODE)
		{
			Debug.LogWarning("Credits element not found");
			return;
		}
		for (int i = 0; i < this.workers.Count; i++)
		{
			CreditsElement newelement = Instantiate(creditsElement);
			newelement.transform.parent = this.scrollablearea.contentContainer.transform;
			newelement.transform.position = creditsElement.transform.position;
			// Row i sits step × i below the template, e.g. row 3 is 240 units lower with the
			// default step of 80.
			newelement.transform.localPosition = new Vector3(newelement.transform.localPosition.x, creditsElement.transform.localPosition.y - this.step * i, newelement.transform.localPosition.z);
			this.OnPrepareCell(newelement, i);
		}
		// Adds 1024 units past the measured content.
		this.scrollablearea.ContentLength = this.scrollablearea.MeasureContentLength() + 1024f;
		// Destroyed only after all clones exist, since each clone is copied from it; it would
		// otherwise show as an extra row.
		UnityEngine.Object.Destroy(creditsElement.gameObject);
		this.scrollablearea.backgroundUIItem.OnDown += this.OnDownScroll;
		this.scrollablearea.backgroundUIItem.OnUp += this.OnUpScroll;
		this.scrollablearea.OnScroll += this.OnScroll;
	}

	private void OnScroll(tk2dUIScrollableArea area)
	{
		// Keeps the auto-scroll position in step with manual scrolling, so auto-scroll resumes
		// from where the user left off.
		this.scrollpose = this.scrollablearea.Value;
	}

	private void Update()
	{
		if (this.allowautoscroll)
		{
			// Speed is inversely tied to content length: 0.02 × 10000 / L per second, e.g. L =
			// 4000 gives 0.05 per second, about 20 seconds per pass.
			this.scrollpose += this.speed * Time.deltaTime * 10000f / this.scrollablearea.ContentLength;
			// Anything past 1 snaps to 0 instead of carrying the remainder over.
			this.scrollpose = this.scrollpose > 1f ? 0f : this.scrollpose;
			this.scrollablearea.SetScrollPercentWithoutEvent(this.scrollpose);
		}
	}

	private void OnDownScroll()
	{
		this.allowautoscroll = false;
	}

	private void OnUpScroll()
	{
		this.allowautoscroll = true;
	}

	[Serializable]
	public class Worker
	{
		public string role;

		public string name;

		public Worker(string _role, string _name)
		{
			this.role = _role;
			this.name = _name;
		}
	}
}
