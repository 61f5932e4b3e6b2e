using UnityEngine;

/// <summary>
/// The notice that a pattern's common or rare colour collection was completed.
/// </summary>
public class InfoPanelCollectionAlertClass : InfoPanelBaseClass
{
	[SerializeField] private int _patternIndex;
	[SerializeField] private bool _rare;

	public int PatternIndex
	{
		get { return _patternIndex; }
	}

	public bool Rare
	{
		get { return _rare; }
	}
}
