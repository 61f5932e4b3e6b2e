using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A decoration shop row: its label shows the decoration and its price; picking it goes to the
/// player's pond to place the decoration.
/// </summary>
public class ListItemDecorationClass : ListItemBaseClass
{
	[SerializeField] private Button _pickButton;

	private void Awake()
	{
		_pickButton.onClick.AddListener( PickTriggeredHandler );
	}

	/// <summary>
	/// The pond below the shop is returned to; otherwise it is pushed.
	/// </summary>
	private void PickTriggeredHandler()
	{
		ScreenNavigator navigator = GameController.Obj.screenNavigator;
		ScreenZenPondClass pond = navigator.GetScreen<ScreenZenPondClass>();
		pond.SetContext( null, ( (ListItemDataDecorationClass)Data ).Tid, null, null );

		if( navigator.IsInStack( pond ) )
			navigator.Back();
		else
			navigator.Push( typeof( ScreenZenPondClass ) );
	}
}
