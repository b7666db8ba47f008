/*
 * Keeps a static slider sensitivity from 0 to 1 and a derived in-game multiplier, which is
 * recomputed on every set. Slider values from 0.25 to 1 map linearly onto 1 to 4, and values below
 * 0.25 map onto 0.5 to 1, so the default of 0.25 gives 1. The scrollbar edits the value and snaps
 * it to quarters. A changed value is sent to the server when the component is enabled or disabled.
 */
using UnityEngine;

public class SensitivityController : MonoBehaviour
{
	public tk2dUIScrollbar bar;


	
	static RangeAttribute left = new RangeAttribute(0.5f, 1f);
	static RangeAttribute right = new RangeAttribute(1f, 4f);
	static float defaultSensitivity = 0.25f;
	static float m_sensitivity = defaultSensitivity;
	static float inGameSensitivity = 1f;
	
	public Transform step;

	static float sensitivity { get { return m_sensitivity; } set { m_sensitivity = value; inGameSensitivity = RecalculateInGameSensitivity(); } }


	static float Normalize(float val, float min, float max)
	{
		return (val - min)/(max-min);
	}

	static float RecalculateInGameSensitivity()
	{
		if (sensitivity >= 0.25)
			return Mathf.Lerp(right.min, right.max, Normalize(sensitivity, 0.25f, 1f));
		return Mathf.Lerp(left.min, left.max, Normalize(sensitivity, 0f, 0.25f));
	}

	public static void SetInGameSensitivity(float val)
	{
		// Reverses the mapping above. Mathf.Lerp clamps, so inputs outside 0.5 to 4 stay at the
		// ends of the range.
		if(val >= 1f)
			SetSensitivity(Mathf.Lerp(0.25f, 1f, Normalize(val, right.min, right.max)));
		else
			SetSensitivity(Mathf.Lerp(0f, 0.25f, Normalize(val, left.min, left.max)));
	}


	public static float GetSensitivity()
	{
		return sensitivity;
	}
	
	public static float GetInGameSensitivity()
	{
		return inGameSensitivity;
	}
	
	public static void SetSensitivity(float val)
	{
		sensitivity = val;
	}

	void OnEnable()
	{
		UpdateRemoteValue();
	}

	void OnDisable()
	{
		UpdateRemoteValue();
	}

	private void UpdateRemoteValue()
	{
		if (valueChanged)
		{
			SocketServer.Instance.ChangeSensitivity(GetInGameSensitivity());
			valueChanged = false;
		}
	}

	bool valueChanged;

	void Start()
	{
		if (bar != null)
		{
			bar.Value = SensitivityController.GetSensitivity();

			bar.OnScroll += (tk2dUIScrollbar obj) => 
			{ 
				valueChanged = true;
				SensitivityController.SetSensitivity(obj.Value);
			};

			float steps = 4f;

			// Four markers are copied from step and placed at quarter lengths along the bar.
			for (int i = 1; i <= steps; i++) 
				Instantiate(step, step.parent).localPosition 
					+= new Vector3(bar.scrollBarLength / steps * i, 0, 0); 

			// On release, the value snaps to the nearest quarter; for example, 0.3 becomes 0.25.
			bar.thumbBtn.OnRelease += () => bar.Value = Mathf.Round(bar.Value * steps) / steps;
		}
	}

	void Update(){}
}
