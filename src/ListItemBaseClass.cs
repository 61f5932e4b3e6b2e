using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of a list collection, showing its data's text in its label.
/// </summary>
public class ListItemBaseClass : MonoBehaviour
{
	[SerializeField] protected Text _label;

	private ListItemDataBaseClass _data;

	/// <summary>The item's data; setting it shows it.</summary>
	public ListItemDataBaseClass Data
	{
		get { return _data; }
		set
		{
			_data = value;
			RunTimeReset();
		}
	}

	/// <summary>Shows the current data again.</summary>
	public virtual void RunTimeReset()
	{
		_label.text = _data == null ? string.Empty : _data.ToString();
	}
}
