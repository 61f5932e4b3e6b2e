using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the dragon patterns list; its button opens the carousel of that collection's colours
/// at the first page.
/// </summary>
public class ListItemDragonPatternClass : ListItemBaseClass
{
	[SerializeField] private Button _button;

	private void Awake()
	{
		_button.onClick.AddListener(ButtonTriggeredHandler);
	}

	private void ButtonTriggeredHandler()
	{
		ScreenNavigator navigator = GameController.Obj.screenNavigator;
		navigator.GetScreen<ScreenDragonsColoursClass>().SetContext((ListItemDataPatternClass)Data, 0);
		navigator.Push(typeof(ScreenDragonsColoursClass));
	}
}
