/*
 * Animates a pond material's bright, mid and dark colours, together with the main camera's
 * background colour, toward a set of four target colours. ColourSet copies what is currently shown
 * into _startingColours, copies the targets, stops any running transition and hands
 * TransitionColour to CoroutineUtility. TransitionColour then lerps from start to target each
 * frame over one second, or in a single frame when the change is immediate. TryParsePondColours
 * turns a JSON array of four hex strings into the Color array that ColourSet expects. The material
 * is fetched lazily, so the current colours can be read before Start has run. The coroutine handle
 * is static and shared by every instance.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

[RequireComponent(typeof(MeshRenderer))] 
public class PondColourController : MonoBehaviour
{
	/// <summary>
	/// These values index every colour array here, and COUNT (4) is the array length rather than a
	/// colour, so JSON arrays must list the colours in this order.
	/// </summary>
	public enum ColourType
	{
		Bright,
		Mid,
		Dark,
		Background,
		COUNT
	};

	//--------------------------------------------------
	// Members
	//--------------------------------------------------
	private const string MAT_COLOR_BRIGHT = "_ColorBright";
	private const string MAT_COLOR_MID    = "_ColorMid";
	private const string MAT_COLOR_DARK   = "_ColorDark";

	/// <summary>
	/// Filled by TryInit from the renderer's material property, so colour changes apply to this
	/// renderer's own material instance.
	/// </summary>
	private Material _material;

	/// <summary>
	/// The transition lerps from the colours shown when ColourSet was called to the requested ones.
	/// </summary>
	private readonly Color[] _startingColours = new Color[(int)ColourType.COUNT];
	private readonly Color[] _targetColours   = new Color[(int)ColourType.COUNT];

	private const float TRANSITION_DURATION = 1;
	/// <summary>
	/// Static, so a ColourSet on any instance stops the transition that any other instance started.
	/// </summary>
	private static Coroutine _coroutine;



	//--------------------------------------------------
	#region Init
	//--------------------------------------------------
	void Start()
	{
		TryInit();
	}

	/// <summary>
	/// Does nothing once the material is known, which lets both Start and GetCurrentColours call it
	/// in either order.
	/// </summary>
	void TryInit()
	{
		if (_material == null)
		{
			MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
			if (meshRenderer != null)
			{
				_material = meshRenderer.material;
			}
		}
	}
	#endregion



	//--------------------------------------------------
	#region Parse
	//--------------------------------------------------
	//NB. Assuming colours are sent as an array of strings (hex values)
	public static Color[] TryParsePondColours(JSONArray inJson)
	{
		Color[] output = null;
		const int expectedNumPondColours = (int)ColourType.COUNT;

		// Returns null unless there are exactly four entries and all of them parse; for example,
		// an array of three hex strings gives null rather than a partial array.
		if (inJson != null && inJson.Count == expectedNumPondColours)
		{
			bool allAreOk = true;
			output = new Color[expectedNumPondColours];
			for (int i = 0; i < expectedNumPondColours; i++)
			{
				// The && short-circuits, so entries after the first failure are not parsed, and
				// the output is discarded below anyway.
				allAreOk = allAreOk && ColorUtility.TryParseHtmlString(inJson[i].Value, out output[i]);
			}

			if (!allAreOk)
			{
				output = null;	//At least one colour couldn't be parsed, so null output
			}
		}

		return output;
	}
	#endregion



	//--------------------------------------------------
	#region Colour getter/setter
	//--------------------------------------------------
	public void ColourSet(Color[] inEndColours, bool inImmediate)
	{
		// Starting from the colours on screen means an interrupted transition continues from the
		// half-blended state instead of jumping back.
		GetCurrentColours(_startingColours);
		for (int i = (int)ColourType.COUNT - 1; i >= 0; i--)
		{
			// inEndColours needs at least four entries; a shorter array throws here before any
			// transition starts.
			_targetColours[i] = inEndColours[i];
		}
		if (_coroutine != null)
		{
			CoroutineUtility.StopPreviousCoroutine(_coroutine);
		}
		// Passing 0 as the duration makes the coroutine apply the targets at t = 1 on its first
		// frame.
		_coroutine = CoroutineUtility.StartCoroutineImmediate(TransitionColour(inImmediate ? 0 : TRANSITION_DURATION));
		
		return;
	}

	public void GetCurrentColours(Color[] outColours)
	{
		TryInit();
		// A null array or one of the wrong length is left untouched; without a main camera the
		// Background slot keeps whatever it held.
		if (outColours != null && outColours.Length == (int)ColourType.COUNT)
		{
			outColours[(int)ColourType.Bright]     = _material.GetColor(MAT_COLOR_BRIGHT);
			outColours[(int)ColourType.Mid]        = _material.GetColor(MAT_COLOR_MID);
			outColours[(int)ColourType.Dark]       = _material.GetColor(MAT_COLOR_DARK);

			if (Camera.main != null)
			{
				outColours[(int)ColourType.Background] = Camera.main.backgroundColor;
			}
		}
	}
	#endregion



	//--------------------------------------------------
	#region Colour Transition
	//--------------------------------------------------

	IEnumerator TransitionColour(float inDuration)
	{
		float elapsed = 0;
		float t = 0;

		// With a 1 s duration and 0.4 s frames, t goes 0.4, 0.8, then 1.0 (elapsed 1.2 is
		// clamped), after which the loop ends. With duration 0 the body runs once with t = 1.
		while (elapsed <= inDuration)
		{
			elapsed += Time.deltaTime;
			// The zero check avoids dividing by the duration when the change is immediate.
			t = inDuration == 0 ? 1 : Mathf.Clamp01(elapsed / inDuration);

			for (int i = (int)ColourType.COUNT-1; i>=0; i--)
			{
				Color transitionColour = Color.Lerp(_startingColours[i], _targetColours[i], t);
				switch (i)
				{
				case (int)ColourType.Bright:
					_material.SetColor(MAT_COLOR_BRIGHT, transitionColour); 
					break;
				case (int)ColourType.Mid:
					_material.SetColor(MAT_COLOR_MID,    transitionColour); 
					break;
				case (int)ColourType.Dark:
					_material.SetColor(MAT_COLOR_DARK,   transitionColour); 
					break;
				case (int)ColourType.Background:
					// Without a main camera there is no background to colour, as in GetCurrentColours.
					if (Camera.main != null)
						Camera.main.backgroundColor = transitionColour; 
					break;
				}
			}
			yield return null;
		}
	}
	#endregion

}
