using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A colour of the koi colours list, with the button that asks to clone that koi.
/// </summary>
public class ListItemCollectionColourClass : ListItemBaseClass
{
	[SerializeField] private Button _cloneButton;

	public Button CloneButton
	{
		get { return _cloneButton; }
	}
}
