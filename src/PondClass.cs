using System;
using UnityEngine;

/// <summary>
/// The main koi pond. Only its header and its added/removed notice are in this game's files.
/// </summary>
public class PondClass : MonoBehaviour
{
	public static PondClass Obj { get; private set; }

	/// <summary>
	/// Raised with true when the pond is shown, false when it is hidden.
	/// </summary>
	public static event Action<bool> OnMainPondAddedOrRemoved;

	[SerializeField] private PondHeaderClass _header;

	public PondHeaderClass Header
	{
		get { return _header; }
	}

	private void Awake()
	{
		Obj = this;
	}

	private void OnEnable()
	{
		if (OnMainPondAddedOrRemoved != null)
		{
			OnMainPondAddedOrRemoved(true);
		}
	}

	private void OnDisable()
	{
		if (OnMainPondAddedOrRemoved != null)
		{
			OnMainPondAddedOrRemoved(false);
		}
	}
}
