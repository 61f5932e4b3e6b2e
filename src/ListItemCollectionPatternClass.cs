using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the koi patterns list; its button opens the colours of that pattern's collection.
/// </summary>
public class ListItemCollectionPatternClass : ListItemBaseClass
{
	[SerializeField] private Button _button;

	private void Awake()
	{
		_button.onClick.AddListener(ButtonTriggeredHandler);
	}

	private void ButtonTriggeredHandler()
	{
		ScreenNavigator navigator = GameController.Obj.screenNavigator;
		navigator.GetScreen<ScreenCollectionColoursClass>().SetContext((ListItemDataPatternClass)Data);
		navigator.Push(typeof(ScreenCollectionColoursClass));
	}
}
